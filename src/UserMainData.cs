/*
 * Holds the per-product models that form the save. getUserSaveDatas collects each model's
 * UserSaveData in array order. updateProductModelsRuntime stamps every entry's run_time with
 * TimeUtils.GetCurrentUTSeconds; both index mainList directly.
 */
using System.Collections.Generic;
using UnityEngine;
///<summary>
///用户主要数据,用于游戏存档
/// </summary>
public class UserMainData
{
    public UserProductModel[] mainList;

    public UserMainData()
    {
    }

    public UserSaveData[] getUserSaveDatas()
    {
        List<UserProductModel> list = new List<UserProductModel>(mainList);

        List<UserSaveData> savesList = new List<UserSaveData>();

        for (int i = 0, length = list.Count; i < length; i++)
        {

            savesList.Add(list[i].mUserSaveData);

        }

        return savesList.ToArray();

    }
    public void updateProductModelsRuntime()
    {

        for (int i = 0, length = mainList.Length; i < length; i++)
        {
            mainList[i].mUserSaveData.run_time = TimeUtils.GetCurrentUTSeconds();
        }
    }
}
