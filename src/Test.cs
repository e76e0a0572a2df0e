/*
 * Unity ScriptableObject asset, created from the Config/test menu, holding an editable list of int
 * and string pairs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Config/test")]
public class Test : ScriptableObject {

    public List<TestProduct> testList;
}


[System.Serializable]
public class TestProduct 
{
    [SerializeField]
    public int tmp;
    [SerializeField]
    public string ii;
}
