/*
 * Serializable data holders for diamond changes: each entry records a reason, an integer count
 * change and a timestamp, and entries are gathered in a list; DiamondSyncModel carries a single
 * diamond total.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Serialization;

[Serializable]
public class DiamondChangeAction
{
    [FormerlySerializedAs("reason")]
    public string reason;
    [FormerlySerializedAs("diamond_count_change")]
    public int diamond_count_change;
    [FormerlySerializedAs("timestamp")]
    public long timestamp;

}
[Serializable]
public class DiamondChangeActionList
{
    [FormerlySerializedAs("change_list")]
    public List<DiamondChangeAction> change_list;
    public DiamondChangeActionList()
    {
        // Starts with an empty list so entries can be added right away without a null check.
        change_list = new List<DiamondChangeAction>();
    }
}
public class DiamondSyncModel
{
    public int diamond;
}
