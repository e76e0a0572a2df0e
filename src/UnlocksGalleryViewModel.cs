/*
 * Data for one gallery row: an achievement's product, multiplier, threshold, description text and
 * lock state.
 */
using UnityEngine;

public class UnlocksGalleryViewModel {
	public UnlocksGalleryViewModel(){}
	public string name {get;set;}
	public string description {get;set;}
	public long profit {get;set;}
	public int speed {get;set;}
	public int id {get;set;}
	public long target {get;set;}
	public bool isLocked {get;set;}
}
