/*
 * Boost save data that keeps the rate product as a plain long, starting at 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class OldIncomeBoostSaveModel {
	public List<string> idList;
	public long totalRate = 1;
}
