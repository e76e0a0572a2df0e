/*
 * Scales the item evenly so its collider width fits the mask's width minus padding on both sides:
 * with mask 700, padding 20 and item 600, the scale is 1.1.
 */
using UnityEngine;

public class ShopItemScale : MonoBehaviour {
    [SerializeField]
    private int padding;

	void Start () {
		float maskWidth = GameObject.Find("mask").GetComponent<BoxCollider>().size.x;
		float itemWidth = gameObject.GetComponent<BoxCollider>().size.x;
		float itemHeight = gameObject.GetComponent<BoxCollider>().size.y;

		float destScale = (maskWidth-padding*2 )/itemWidth;

		gameObject.transform.localScale = new Vector3 (destScale, destScale, 1);
	}
}
