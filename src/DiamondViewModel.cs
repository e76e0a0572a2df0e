/*
 * Data for one diamond pack: product id, diamond count and price text, with describe and discount
 * starting empty.
 */
using UnityEngine;

public class DiamondViewModel {

	public DiamondViewModel() {

	}

	public string id;

	public string describe = string.Empty;

	public string discount = string.Empty;

	public int type;

	public int number;

	public int prop_id;

	public string price;

	public string product_key;
}
