/*
 * Declares a component with no members, so adding it to a GameObject adds no behaviour.
 */
using UnityEngine;
using Client;
using Logic;

public class Alipay : MonoBehaviour {

}
