/*
 * Increases one product's count, saves the product list and sends cmd_product_changed with the
 * product's index.
 */
using PureMVC.Patterns;

public class ProductChangedProxy : Proxy
{
	public new const string NAME = "ProductChangedProxy";

	public ProductChangedProxy() : base(NAME)
	{
	}

	private void ProductAdd(int index, int addNum)
	{
		UserProductModel[] products = Singleton<UserDataManager>.Instance.UserData.mainList;
		products [index].AddProductNumber (addNum);
		Singleton<UserDataManager>.Instance.UpdateMainData (products);
		SendNotification ("cmd_product_changed", index);
	}

	public void ProductAddByAngel(UpgradeAngelViewModel angelViewModel){
		// bussinessID is 1-based, so it is shifted down to a list index.
		int index = angelViewModel.bussinessID - 1;
		ProductAdd (index, angelViewModel.profit);
	}

	public void ProductAddByMoney(int index, int buyRate, BigNumber tmpNumber){
		int profit = 0;
		// At the maximum buy rate the amount comes from tmpNumber.Tmp; otherwise the rate itself
		// is the amount added.
		if (buyRate == LoginProxy.BUY_RATE_MAX) {
			profit = tmpNumber.Tmp;
		} else {
			profit = buyRate;
		}
		ProductAdd (index, profit);
	}

	~ProductChangedProxy()
	{
	}
}
