/*
 * Declares a class with no members or behaviour.
 */
using UnityEngine;

public class MenuHintUtil
{
}
