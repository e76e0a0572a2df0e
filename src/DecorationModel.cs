/*
 * Holds one set of decoration settings as plain get/set properties: an id, an event name, sprite
 * and holder names for a suit and for gold, silver and copper badges, an event icon, a currency
 * mark and several UI colors.
 */
using UnityEngine;

public class DecorationModel {
	public DecorationModel() {

	}

	public int id {
		set;
		get;
	}

	public string event_name {
		set;
		get;
	}

	public string suit_name {
		set;
		get;
	}

	public string suit_sprite_name {
		set;
		get;
	}

	public string suit_holder_name {
		set;
		get;
	}

	public string badge_name {
		set;
		get;
	}

	public string badge_gold_sprite {
		set;
		get;
	}

	public string badge_silver_sprite {
		set;
		get;
	}

	public string badge_copper_sprite {
		set;
		get;
	}

	public string badge_holder_name {
		get;
		set;
	}

	public string event_icon {
		set;
		get;
	}

	public string suit_dressed_name {
		set;
		get;
	}

	// Currency mark
	public string currency_mark {
		set;
		get;
	}

	// Menu text color
	public string menu_text_color {
		get;
		set;
	}
	// Menu button color
	public string menu_btn_color {
		get;
		set;
	}
	// Manager text color
	public string manager_text_color {
		get;
		set;
	}
	// Manager hire color
	public string manager_hire_color {
		get;
		set;
	}
}
