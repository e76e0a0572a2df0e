/*
 * Turns a DailyBuyModel offer into display data: copied prices and counts plus a list of item
 * entries, each with a label, atlas and icon size. Sunglasses and the bird appear as items only if
 * the player does not own an active one; otherwise the offer's diamond and cash-day bonuses are
 * added instead. Day-skip and income-boost items follow them in that order.
 */
using System.Collections.Generic;

public class DailyBuyViewModel
{
	/// <summary>
	/// One displayed item; setting Type picks its icon, size and atlas, while Describe builds its
	/// label from Type and Count.
	/// </summary>
	public class InnerItemModel
	{
		private int count;

		private int type;

		private UIAtlas atlas;

		private string spriteName;

		private int spriteWidth;

		private int spriteHeight;

		public string Describe
		{
			get
			{
				return type switch
				{
					1 => GetDesTimeStr(count), 
					2 => $"x{count} Boost", 
					3 => "Sunglasses", 
					4 => "Twt Bird", 
					_ => string.Empty, 
				};
			}
		}

		private string GetDesTimeStr(int day)
		{
			// Singular only for exactly one day: 1 gives "Skip 1 day", 3 gives "Skip 3 days".
			return ((day != 1) ? $"Skip {day} days" : $"Skip {day} day");
		}

		public int Count
		{
			get
			{
				return count;
			}
			set
			{
				count = value;
			}
		}

		public int Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
				// Types 1 to 4 load the ShopAtlas sprite for the item; any other value clears the
				// name and size and leaves the atlas as it was.
				switch (value)
				{
				case 1:
					spriteWidth = (spriteHeight = 100);
					spriteName = "Skip_0";
					atlas = ResourceUtils.GetAtlas("ShopAtlas", true);
					break;
				case 2:
					spriteHeight = 96;
					spriteWidth = 162;
					spriteName = "Shop_Icon_0";
					atlas = ResourceUtils.GetAtlas("ShopAtlas", true);
					break;
				case 3:
					spriteHeight = 100;
					spriteWidth = 140;
					spriteName = "Glasses";
					atlas = ResourceUtils.GetAtlas("ShopAtlas", true);
					break;
				case 4:
					spriteHeight = 100;
					spriteWidth = 170;
					spriteName = "Twi";
					atlas = ResourceUtils.GetAtlas("ShopAtlas", true);
					break;
				default:
					spriteWidth = (spriteHeight = 0);
					spriteName = string.Empty;
					break;
				}
			}
		}

		public UIAtlas Atlas => atlas;

		public string SpriteName => spriteName;

		public int SpriteWidth => spriteWidth;

		public int SpriteHeight => spriteHeight;
	}

	public string productID;

	public string price;

	public string discount;

	public string primePrice;

	public int multipyCount;

	public int diamondCount;

	public List<InnerItemModel> innerItems;

	public int instantCashDayCount;

	public int incomeBoostRate;

	public bool hasSunglasses;

	public bool hasTwtBird;

	public static DailyBuyViewModel Convert(DailyBuyModel dailyOffer)
	{
		DailyBuyViewModel dailyBuyViewModel = new DailyBuyViewModel();
		dailyBuyViewModel.productID = dailyOffer.productID;
		dailyBuyViewModel.price = dailyOffer.price;
		dailyBuyViewModel.multipyCount = dailyOffer.rate;
		dailyBuyViewModel.diamondCount = dailyOffer.diamond;
		dailyBuyViewModel.discount = dailyOffer.discount;
		dailyBuyViewModel.primePrice = dailyOffer.primePrice;
		List<InnerItemModel> items = new List<InnerItemModel>();
		if (dailyOffer.sunglasses > 0)
		{
			if (Singleton<UserDataManager>.Instance.GetProSunglasses().isActive)
			{
				dailyBuyViewModel.hasSunglasses = false;
				// diamondCount is assigned, not added to, so when both items are owned the diamond
				// bonus counts once, while cashBonus is added once per owned item.
				dailyBuyViewModel.diamondCount = dailyOffer.diamond + dailyOffer.diamondBonus;
				dailyBuyViewModel.instantCashDayCount += dailyOffer.cashBonus;
			}
			else
			{
				InnerItemModel sunglassesItem = new InnerItemModel();
				sunglassesItem.Count = 1;
				sunglassesItem.Type = 3;
				items.Add(sunglassesItem);
				dailyBuyViewModel.hasSunglasses = true;
			}
		}
		if (dailyOffer.twtBird > 0)
		{
			if (Singleton<UserDataManager>.Instance.GetProTwtBird().isActive)
			{
				dailyBuyViewModel.diamondCount = dailyOffer.diamond + dailyOffer.diamondBonus;
				dailyBuyViewModel.hasTwtBird = false;
				dailyBuyViewModel.instantCashDayCount += dailyOffer.cashBonus;
			}
			else
			{
				InnerItemModel twtBirdItem = new InnerItemModel();
				twtBirdItem.Count = 1;
				twtBirdItem.Type = 4;
				items.Add(twtBirdItem);
				dailyBuyViewModel.hasTwtBird = true;
			}
		}
		// Bonus days from owned items make a skip item even when the offer has no days of its own.
		// E.g. instantCashDay 2 with one cashBonus of 1 gives a 3-day skip item, and
		// instantCashDayCount ends at 3.
		if (dailyOffer.instantCashDay > 0 || dailyBuyViewModel.instantCashDayCount > 0)
		{
			InnerItemModel skipItem = new InnerItemModel();
			skipItem.Count = dailyOffer.instantCashDay + dailyBuyViewModel.instantCashDayCount;
			skipItem.Type = 1;
			items.Add(skipItem);
			dailyBuyViewModel.instantCashDayCount += dailyOffer.instantCashDay;
		}
		if (dailyOffer.incomeBoostRate > 0)
		{
			InnerItemModel boostItem = new InnerItemModel();
			boostItem.Count = dailyOffer.incomeBoostRate;
			boostItem.Type = 2;
			items.Add(boostItem);
			dailyBuyViewModel.incomeBoostRate = dailyOffer.incomeBoostRate;
		}
		dailyBuyViewModel.innerItems = items;
		return dailyBuyViewModel;
	}
}
