/*
 * Builds the view models for the unlocks screens from the player's product counts and each
 * product's achievement list. The constructor snapshots the user's product list.
 * GetUnlocksGridModels yields one summary row per product plus a final global row, and
 * GetUnlocksGalleryViewModels yields one row per achievement with its lock state. Global
 * achievements are judged against the smallest count among all products, so they unlock only once
 * every product reaches the threshold. Achievement effects name their target product by
 * effectBussinessId, read as a 1-based position in that product list.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchieveContorller{
	/// <summary>
	/// A new list over the user's mainList, so later adds or removals there don't show here, though
	/// the product objects themselves are shared; its order is what effectBussinessId - 1 indexes
	/// into.
	/// </summary>
	List<UserProductModel> productModelList ;

	public AchieveContorller(){
		//产品数据
		productModelList = new List<UserProductModel>(Singleton<UserDataManager>.Instance.UserData.mainList);
	}

	/// <summary>
	/// Returns product rows in product-list order, then the global row last. Example: counts 30,
	/// 120 and 55 give a minimum of 30, which decides the global row.
	/// </summary>
	public List<UnlocksViewModel> GetUnlocksGridModels(){
		//步骤1:遍历每种产品的数量，记录下最小值;解锁UI上出现的值
		int minProductNum = int.MaxValue;
		List<UnlocksViewModel> unlocksViewModellist = new List<UnlocksViewModel>();
		foreach (UserProductModel productModel in productModelList) {
			if(minProductNum>productModel.Number){
				minProductNum = productModel.Number;
			}

			//步骤2:取得该产品的解锁model
			List<AchieveModel> productAchieveModelList = Singleton<ModelManager>.Instance.GetProductAchievement(productModel.ID);
			int productAchieveCnt = productAchieveModelList.Count;
			// Index of the next achievement not yet reached, or the list length when all are
			// reached.
			int currentUnlockIndex = this.GetUnlockIndex(productModel.Number, productAchieveModelList);

			//根据当前的解锁index等构造ViewModel
			UnlocksViewModel productUnlocksViewModel = GetUnlocksViewModel(currentUnlockIndex, productAchieveModelList,productModel.ID);
			unlocksViewModellist.Add(productUnlocksViewModel);
		}

		//处理全局Buff
		List<AchieveModel> globalAchieveModelList = Singleton<ModelManager>.Instance.GetProductAchievement(GameConsts.ALL_INDUSTRIES);//99拿到的是全局Buff
		int unlockIndexForAll = GetUnlockIndex(minProductNum, globalAchieveModelList);
		UnlocksViewModel viewModelForAll = GetUnlocksViewModel (unlockIndexForAll,globalAchieveModelList,GameConsts.ALL_INDUSTRIES);
		unlocksViewModellist.Add (viewModelForAll);

		//步骤3:按照前面两步得到的数据，组装ViewModel（UIGrid上下一个prod，会上次的解锁的目标值）
		return unlocksViewModellist;
	}


	/// <summary>
	/// number keeps the raw unlock index for the progress totals, while the next-* fields describe
	/// the achievement at that index and fall back to the last one when all are unlocked. Example:
	/// three achievements and index 3 give number 3, isAllUnlocked true, and details from entry 2.
	/// </summary>
	private UnlocksViewModel GetUnlocksViewModel(int currentUnlockIndex,List<AchieveModel> achieveList,int bussinessId){
		UnlocksViewModel unlocksViewModel = new UnlocksViewModel();
		unlocksViewModel.number = currentUnlockIndex;
		if(currentUnlockIndex == achieveList.Count){//all unlocked
			currentUnlockIndex--;
		}
		unlocksViewModel.target = achieveList.Count;
		unlocksViewModel.id = bussinessId;//对应产品的id
		unlocksViewModel.nextEffectName = GetUnlocksName(achieveList[currentUnlockIndex]);//解锁的对象
		// Shows profit when it differs from 1, otherwise speed: profit 3 gives "x3", and profit 1
		// with speed 2 gives "x2".
		unlocksViewModel.nextProfit = "x" + (achieveList [currentUnlockIndex].profit != 1 ? achieveList [currentUnlockIndex].profit : achieveList [currentUnlockIndex].speed);
		unlocksViewModel.nextNeedNumber = achieveList [currentUnlockIndex].need_number;
		unlocksViewModel.isAllUnlocked = (unlocksViewModel.number == achieveList.Count)?true:false;

		return unlocksViewModel;
	}


	/// <summary>
	/// Expects a non-empty list. Returns the list length when productNum meets the last
	/// need_number, else the first index whose need_number exceeds productNum. Example: need
	/// numbers 25, 50, 100 with productNum 30 give 1, and productNum 100 gives 3.
	/// </summary>
	private int GetUnlockIndex(int productNum,List<AchieveModel> achieveList){
		int productIndex = -1;

		if(productNum >= achieveList[achieveList.Count-1].need_number){
			productIndex = achieveList.Count;
		}else{
			for (int i = 0; i < achieveList.Count; i++) {
				AchieveModel achieve = achieveList [i];
				if (productNum < achieve.need_number) {
					productIndex = i;
					break;
				} 
			}
		}

		return productIndex;
	}

	private string GetUnlocksName(AchieveModel achieveModel){
		string name;
		if (achieveModel.effectBussinessId == GameConsts.ALL_INDUSTRIES) {
			name = "all";
		} else {
			// Product IDs are taken as 1-based positions in productModelList.
			name = productModelList [achieveModel.effectBussinessId-1].name;
		}
		return name;
	}


	//unlockGallery
	public List<UnlocksGalleryViewModel> GetUnlocksGalleryViewModels(){
		//步骤1:遍历每种产品的数量，记录下最小值;解锁UI上出现的值
		int minProductNum = int.MaxValue;
		// Rows come grouped by product in list order, each group in achievement order, with the
		// global rows last; the gallery window filters by id and looks rows up by list index.
		List<UnlocksGalleryViewModel> unlocksGalleryModellist = new List<UnlocksGalleryViewModel>();
		foreach (UserProductModel productModel in productModelList) {
			if(minProductNum>productModel.Number){
				minProductNum = productModel.Number;
			}

			List<AchieveModel> productAchieveModelList = Singleton<ModelManager>.Instance.GetProductAchievement(productModel.ID);
			foreach (AchieveModel item in productAchieveModelList) {
				UnlocksGalleryViewModel unlocksGalleryViewModel = new UnlocksGalleryViewModel ();
				unlocksGalleryViewModel.id = productModel.ID;
				unlocksGalleryViewModel.name = productModel.name;
				unlocksGalleryViewModel.profit = item.profit;
				unlocksGalleryViewModel.target = item.need_number;
				unlocksGalleryViewModel.speed = item.speed;
				//处理lock
				if(productModel.Number < item.need_number){
					unlocksGalleryViewModel.isLocked = true;
				}else{
					unlocksGalleryViewModel.isLocked = false;
				}
				//处理文本
				UserProductModel effectProduct = productModelList [item.effectBussinessId - 1];
				InitUnlocksDescription (unlocksGalleryViewModel,effectProduct.name);

				unlocksGalleryModellist.Add (unlocksGalleryViewModel);
			}
		}



		//处理全局Buff
		List<AchieveModel> globalAchieveModelList = Singleton<ModelManager>.Instance.GetProductAchievement(GameConsts.ALL_INDUSTRIES);//99拿到的是全局Buff
		foreach (AchieveModel item in globalAchieveModelList) {
			UnlocksGalleryViewModel unlocksGalleryViewModel = new UnlocksGalleryViewModel ();
			unlocksGalleryViewModel.id = GameConsts.ALL_INDUSTRIES;
			unlocksGalleryViewModel.name = "Everything";
			unlocksGalleryViewModel.profit = item.profit;
			unlocksGalleryViewModel.target = item.need_number;
			unlocksGalleryViewModel.speed = item.speed;
			//处理lock
			if(minProductNum >= item.need_number){
				unlocksGalleryViewModel.isLocked = false;
			}else{
				unlocksGalleryViewModel.isLocked = true;
			}
			//处理文本
			InitUnlocksDescription (unlocksGalleryViewModel,unlocksGalleryViewModel.name);

			unlocksGalleryModellist.Add (unlocksGalleryViewModel);
		}

		return unlocksGalleryModellist;
	}

	/// <summary>
	/// Profit takes precedence over speed; when both are 1 the description is left unset.
	/// </summary>
	private void InitUnlocksDescription(UnlocksGalleryViewModel galleryModel,string name){
		if (galleryModel.profit != 1) {
			galleryModel.description = string.Format ("profit of {0} x{1}", name, galleryModel.profit);
		} else if (galleryModel.speed != 1) {
			galleryModel.description = string.Format ("speed of {0} x{1}", name, galleryModel.speed);
		}
	}






}
