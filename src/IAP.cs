/*
 * Declares a component with no members, so adding it to a GameObject adds no behaviour.
 */
using UnityEngine;
using Logic;
using Client;

public class IAP : MonoBehaviour
{

}
