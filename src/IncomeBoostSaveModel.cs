/*
 * Saves the ids of bought boosts and the product of their rates as a BigNumber, copied on every
 * get and set so callers cannot change the stored total.
 */
using UnityEngine;
using System.Collections.Generic;

public class IncomeBoostSaveModel {
	public List<string> idList;
	private BigNumber totalRate = new BigNumber(1);

	public BigNumber TotalRate {
		get{ 
			return new BigNumber (totalRate.number, totalRate.per);
		}
		set{
			totalRate = new BigNumber(value.number, value.per);
		}
	}

	public void AddNewBoost(string id, long rate) {
		if (idList == null) {
			idList = new List<string> ();
		}
		idList.Add(id);
		// A zero rate counts as 1, so it cannot wipe out the product.
		if (rate == 0) {
			rate = 1;
		}
		totalRate = totalRate.Times (rate);
	}

	public string RateString
		{
		get {
			if(totalRate.isBiggerThan(new BigNumber(99999))) {
				return totalRate.ToStringAbbr();
			}
			return totalRate.ToIntegerString();
		}
	}
}
