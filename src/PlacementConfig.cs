/*
 * Holds one parsed placement: network name, placement ID, configured count, remaining plays and
 * priority.
 */
using System;


public class PlacementConfig
{
	public PlacementConfig()
	{
	}
	public String Name
	{
		get;
		set;
	}
	public string PlacementId
	{
		get;
		set;
	}
	public int Count
	{
		get;
		set;
	}
	public int PlayCount
	{
		get;
		set;
	}
	public int Order
	{
		get;
		set;
	}
}
