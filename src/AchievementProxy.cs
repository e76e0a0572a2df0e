/*
 * Applies achievement bonuses to products. CheckUnlockProfits moves one product through its own
 * achievement list as far as its count allows, multiplying the profit and speed of the product
 * each entry points at. CheckAllAchievement then moves through the shared list using the lowest
 * product count and multiplies every product. The positions reached are saved as the product's
 * unlock_index and as the NativeDataManager index, so each entry is applied once.
 */
using System.Collections.Generic;
using PureMVC.Patterns;

public class AchievementProxy : Proxy
{
	public new const string NAME = "AchievementProxy";

	public AchievementProxy() : base(NAME)
	{
	}

	public void CheckUnlockProfits(int position)
	{
		LoginProxy loginProxy = Facade.Instance.RetrieveProxy("LoginProxy") as LoginProxy;
		List<UserProductModel> models = loginProxy.UserProductList;

		UserProductModel selectModel = models [position];

		bool unlockSure = false;

		List<AchieveModel> currentAchieveList = Singleton<ModelManager>.Instance.GetProductAchievement(selectModel.ID);

		int index = selectModel.mUserSaveData.unlock_index;
		// Steps on while the next entry's need_number is met. With needs of 0, 10, 25 and 50,
		// unlock_index 0 and a count of 30, indexes 1 and 2 are applied and unlock_index ends at
		// 2.
		while (index < currentAchieveList.Count - 1
		       && selectModel.mUserSaveData.number >= currentAchieveList [index + 1].need_number) {
			index = index + 1;
			AchieveModel achievement = currentAchieveList [index];
			// effectBussinessId is 1-based, so 1 maps to list position 0.
			int business_position = achievement.effectBussinessId - 1;
			UserProductModel effectProduct = models [business_position];

			// Multipliers of 1 or less are ignored; a profit multiplier scales both Profit and the
			// saved product number.
			if (achievement.profit > 1) {
				effectProduct.Profit = effectProduct.Profit * achievement.profit;
				effectProduct.mUserSaveData.ProductNumber.Times(achievement.profit);
			}
			if (achievement.speed > 1) {
				effectProduct.Speed = effectProduct.Speed * achievement.speed;
			}

			// Other products affected by the bonus are told to refresh; the selected product is
			// not.
			if (business_position != position) {
				Facade.Instance.SendNotification("cmd_upgrade_item", achievement.effectBussinessId);
			}

			selectModel.mUserSaveData.unlock_index = index;
			unlockSure = true;
		}

		Singleton<UserDataManager>.Instance.UpdateMainData(models);

		bool FinallyClear = CheckAllAchievement ();

		// A shared unlock replaces the per-product notification.
		if(FinallyClear){
			SendNotification ("cmd_show_achievement_all");
		}else{
			if (unlockSure) {
				SendNotification ("cmd_show_achievement", position);
			}
		}
	}

	/**
	 * Check the achievements shared by all products and apply the ones reached.
	 * 
	 * true . At least one new shared achievement was unlocked.
	 * 
	 */
	private bool CheckAllAchievement(){
		bool isfixSuccess = false;
		List<UserProductModel> models = new List<UserProductModel > (Singleton<UserDataManager>.Instance.UserData.mainList);

		if (models.Count > 0) {
			int minProductNumber = models [0].Number;
			for (int i = 1; i < models.Count; i++) {
				if (minProductNumber > models [i].Number) {
					minProductNumber = models [i].Number;
				}
			}
			List<AchieveModel> achivements = Singleton<UserDataManager> .Instance.GetAchievementRecord();
			int currentAchievePos = Singleton<NativeDataManager>.Instance.UnlockAllAchieveIndex;

			// Multipliers from all newly reached shared entries are combined first and applied
			// once, so entries with profit 2 and 3 multiply each product by 6.
			long currentProfit = 1;
			int currentSpeed = 1;
			while (currentAchievePos < achivements.Count) {
				AchieveModel nextAchieve = achivements [currentAchievePos];
				if (minProductNumber >= nextAchieve.need_number) {
					if (nextAchieve.profit > 1) {
						currentProfit = currentProfit * nextAchieve.profit;
					}
					if (nextAchieve.speed > 1) {
						currentSpeed = currentSpeed * nextAchieve.speed;
					}
					currentAchievePos++;
					isfixSuccess = true;
				} else {
					break;
				}
			}
			// Stored even when unchanged, so the next call starts after the last applied entry.
			Singleton<NativeDataManager>.Instance.UnlockAllAchieveIndex = currentAchievePos;

			if (currentProfit > 1 || currentSpeed > 1) {
				for (int j = 0; j < models.Count; j++) {
					if (currentSpeed > 1) {
						models [j].Speed *= currentSpeed;
					}
					if (currentProfit > 1) {
						models [j].Profit *= currentProfit;
						models [j].mUserSaveData.ProductNumber.Times(currentProfit);
					}
				}
				Singleton<UserDataManager>.Instance.UpdateMainData (models);
			}
			Singleton<UserDataManager> .Instance.SetAchievementRecords(achivements);
		}
		return isfixSuccess;
	}

	~AchievementProxy()
	{
	}
}
