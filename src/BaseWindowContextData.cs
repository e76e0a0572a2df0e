/*
 * Empty base type for per-window state carried in ShowWindowData.contextData.
 */
using UnityEngine;

public class BaseWindowContextData
{
    public BaseWindowContextData(){}
}
