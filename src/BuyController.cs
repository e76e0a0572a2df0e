/*
 * Works out and stores the user's ad profit tiers. getAdBonusViewModel compares the configured
 * tier list with the user's bought tiers. It returns the total rate (base 2 plus the rates of
 * bought tiers) and the unbought tier with the lowest id as the next purchase. Callers pass that
 * model to saveAdBonus and then saveAdRate. These record the tier and set UserAdRate to the total
 * plus the tier's rate.
 */
using System.Collections.Generic;
using PureMVC.Patterns;

public class BuyController : Singleton<BuyController>
{
    /// <summary>
    /// Rate the user has with no tiers bought.
    /// </summary>
    private const int BASE_AD_RATE = 2;

    public class AdBonusViewModel
    {
        /// <summary>
        /// Base rate plus the rates of the tiers already bought.
        /// </summary>
        public int totalRate { get; set; }
        public int currentId { get; set; }
        public int diamond { get; set; }
        public int currentRate { get; set; }

    }

    public BuyController()
    {
        
    }

    public AdBonusViewModel getAdBonusViewModel()
    {
        AdBonusViewModel viewModel = new AdBonusViewModel();
        List<AdBonusModel> adBonusList = Singleton<ModelManager>.Instance.GetBuyAdBounsList();
        Dictionary<int, AdBonusModel> userAdBonuses = Singleton<UserDataManager>.Instance.GetUserAdBonusList();
        if (userAdBonuses.Count != 0)
        {
            int totalRate = BASE_AD_RATE;
            // Sentinel for "no unbought tier yet". If every tier is owned, it stays int.MaxValue,
            // and diamond and currentRate stay 0.
            int currentId = int.MaxValue;
            int diamond = 0;
            int currentRate = 0;
            // Example: tiers id1 rate1 10d, id2 rate2 20d, id3 rate3 30d, with id1 owned. The
            // total is 3, and id2 (rate 2, 20 diamonds) becomes current, since 2 >= 3 fails for
            // id3.
            for (int i = 0; i < adBonusList.Count; i++)
            {
                if (userAdBonuses.ContainsKey(adBonusList[i].id))
                {
                    totalRate += adBonusList[i].rate;
                }
                else if (currentId >= adBonusList[i].id)
                {
                    currentId = adBonusList[i].id;
                    diamond = adBonusList[i].diamond;
                    currentRate = adBonusList[i].rate;
                }
            }
            viewModel.totalRate = totalRate;
            viewModel.diamond = diamond;
            viewModel.currentId = currentId;
            viewModel.currentRate = currentRate;
        }
        else
        {
            // With nothing bought, the first list entry is taken, so the list must not be empty.
            viewModel.totalRate = BASE_AD_RATE;
            viewModel.currentId = adBonusList[0].id;
            viewModel.diamond = adBonusList[0].diamond;
            viewModel.currentRate = adBonusList[0].rate;
        }
        return viewModel;
    }

    public void saveAdBonus(AdBonusViewModel adBonusViewModel)
    {
        Dictionary<int, AdBonusModel> adBonusModelDictionary = Singleton<UserDataManager>.Instance.GetUserAdBonusList();
        AdBonusModel model = changeModel(adBonusViewModel);
        // A tier that is already owned is not added twice, but the dictionary is still saved.
        if (!adBonusModelDictionary.ContainsKey(adBonusViewModel.currentId))
        {
            adBonusModelDictionary.Add(adBonusViewModel.currentId, model);
        }
        Singleton<UserDataManager>.Instance.SetUserAdBonusDic(adBonusModelDictionary);
    }

    public void saveAdRate(AdBonusViewModel model)
    {
        // totalRate was computed before the purchase, so the new tier is added here. Example: 3 +
        // 2 = 5.
        Singleton<NativeDataManager>.Instance.UserAdRate = (model.currentRate + model.totalRate);
        Facade.Instance.SendNotification(NotifyConst.CMD_RATE_CHANGED);
    }

    private AdBonusModel changeModel(AdBonusViewModel model)
    {
        AdBonusModel adBonusModel = new AdBonusModel();
        adBonusModel.diamond = model.diamond;
        adBonusModel.id = model.currentId;
        adBonusModel.rate = model.currentRate;
        return adBonusModel;
    }
}
