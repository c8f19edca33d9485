/*
 * Declares a class with no members; it only imports namespaces.
 */
using UnityEngine;
using Logic;
using Logic.LPC;
using Client;

public class SDK91_iphone
{
}
