using UnityEngine;

/// <summary>
/// Unlockedachievement animator.
/// 解锁成就动画
/// </summary>
public class AchievementAmin
{
	/// <summary>
	/// The model of achieveClass
	/// </summary>
	public class AchievementAminModel
	{
		public int id = 0;
		public int number = 0;
		public int speed = 0;
		public long profit = 0;
		public string name = string.Empty;
	}

	/// <summary>
	///update interval for determining whether animator could be hidden automaticlly
	/// 判断动画是否可以被自动隐藏的更新间隔时间
	/// </summary>
	private float m_UpdateInterval = 3f;
	private GameObject mObject = null;
	/// <summary>
	/// Show the normal animator.
	//而normalObject是大背景解锁动画对象
	/// </summary>
	private GameObject normalObject;
	/// <summary>
	///  mark whether is playing the animation for some mind.
	/// 标记是否正在播放动画
	/// </summary>
	private bool mPlaying = false;

	/// <summary>
	/// whether should begin recording time
	/// </summary>
	private bool mBeginRecord = false;
	/// <summary>
	/// The m show.
	/// 是否展示
	/// </summary>
	public bool mShow = false;
	/// <summary>
	/// The m hiden.
	/// 标记动画是否是隐藏动画
	/// </summary>
	private bool mHiden = false;
	/// <summary>
	/// current time in order to control the update count
	/// 当前时间，用来控制更新执行次数
	/// </summary>
	private float mCurrentTime = 0;

	private UISprite normalIcon;
	private UILabel normalContent;
	private UILabel normalTitle;

	public AchievementAmin (GameObject obj)
	{
		mObject = obj;
		normalObject = obj.transform.Find ("Normal_Achievement").gameObject;

		normalIcon = normalObject.transform.Find ("Icon").gameObject.GetComponent<UISprite> ();
		normalTitle = normalObject.transform.Find ("Titte").gameObject.GetComponent<UILabel> ();
		normalContent = normalObject.transform.Find ("Description").gameObject.GetComponent<UILabel> ();

		mPlaying = false;
		mBeginRecord = false;
		mShow = false;
		mHiden = false;
		CustomUpdate.AddCustomUpdate (obj, this.Update);
	}

	/// <summary>
	/// Shows the animator.显示动画
	/// </summary>
	/// <param name="model">Model.</param>
	public void showAmin (AchievementAminModel model)
	{

		mPlaying = true;
		mShow = true;

		//播放解锁成就动画音效
		Singleton<SoundManager>.Instance.playAchieveClip ();

		normalObject.SetActive (true);

		#region acheivemention hidden
		//隐藏
		if (model.speed != 1) {
			normalContent.text = string.Format ("speed of {0} x{1}", model.name, model.speed);
		} else if (model.profit != 1) {
			normalContent.text = string.Format ("profit of {0} x{1}", model.name, model.profit);
		} else {
			normalObject.SetActive (false);
		}
		#endregion
		Singleton<ResourceHelper>.Instance.SetSpriteByLevel (ref normalIcon, "group_" + model.id);
		normalTitle.text = string.Format ("{0} {1}", model.number, model.name);

		TweenPosition tp = UITweener.Begin<TweenPosition> (mObject, 1f);
		tp.from = new Vector3 (-721f, -703f, 0f);
		tp.to = new Vector3 (-280f, -420f, 0f);
		tp.enabled = true;
		tp.style = UITweener.Style.Once;
		tp.duration = 0.25f;
		tp.delay = 0.15f;
		tp.PlayForward ();


		EventDelegate.Callback callback = delegate() {

			if (mShow) {//判断动画是否完成
				mShow = false;
				mPlaying = false;
				mBeginRecord = true;
				mCurrentTime = Time.time;
			}
		};
		EventDelegate.Add (tp.onFinished, callback);
	}

	/// <summary>
	/// UIEventListener's onclick hanlder method for closing the animation if is click
	/// UIEvenListener的onclick处理方法，控制是否隐藏动画
	/// </summary>
	/// <param name="obj">Object.</param>
	public void onClick (GameObject obj)
	{
		if (!mPlaying) {
			hidenAmin ();
		}
		if (obj != null) {
			GameUIUtils.OnShowWindow (WindowID.WindowID_Achievement);
		}
	}

	/// <summary>
	/// Hidens the amin.
	/// </summary>
	public void hidenAmin ()
	{
		mHiden = true;
		mBeginRecord = false;
		mPlaying = true;
		TweenPosition tp = UITweener.Begin<TweenPosition> (mObject, 1f);
		tp.from = new Vector3 (-320f, -420f, 0f);
		tp.to = new Vector3 (-720f, -420f, 0f);
		tp.style = UITweener.Style.Once;
		tp.duration = 0.3f;
		tp.delay = 0.15f;
		tp.PlayForward ();


		EventDelegate.Callback callback = delegate() {

			if (mHiden) {
				mHiden = false;
			}
		};
		EventDelegate.Add (tp.onFinished, callback);
	}

	/// <summary>
	/// Update this instance.
	/// update函数，通过m_UpdateInterval作为更新的时间限制之一
	/// </summary>
	public void Update ()
	{
		if (mBeginRecord && Time.time > mCurrentTime + m_UpdateInterval) {
			onClick (null);
		}
	}

	public bool isPlaying { get { return mPlaying; } }

}

/// <summary>
/// 成就控制类
/// </summary>
/// <example>
///	当执行剩余资金满足玩家解锁成就要求的时候，会弹出解锁成就动画，信息使用AchievementAminModel，展示使用AchievementAmin类
/// </example>
public class LoginAchivementView
{
	private System.Collections.Generic.Dictionary<string, UnityEngine.GameObject> allObjects = null;
	private AchievementAmin mAchieveAmin = null;

	public LoginAchivementView (System.Collections.Generic.Dictionary<string, UnityEngine.GameObject> allObjects)
	{
		this.allObjects = allObjects;
		this.InitView ();
	}

	/// <summary>
	/// Inits the view.
	/// 执行一次解锁动画的初始化
	/// </summary>
	private void InitView ()
	{
		GameObject mAchievement = allObjects ["Achievement"];
		mAchieveAmin = new AchievementAmin (mAchievement);
		//添加隐藏解锁成就面板的点击事件
		UIEventListener.Get (mAchievement).onClick = mAchieveAmin.onClick;
	}

	/// <summary>
	/// Shows the achievement animator.显示动画
	/// </summary>
	/// <param name="mDataList">M data list.</param>
	/// <param name="index">Index.</param>
	public void ShowAchievementAnim (System.Collections.Generic.List<UserProductModel> mDataList, int index)
	{
		AchievementAmin.AchievementAminModel model = new AchievementAmin.AchievementAminModel ();
		//建筑列表
		System.Collections.Generic.List<AchieveModel> listProduct =
			Singleton<ModelManager>.Instance.GetProductAchievement (mDataList [index].ID);
		//建筑数值与成就中
		UserSaveData userSaveData = mDataList [index].mUserSaveData;

		if (userSaveData.unlock_index >= listProduct.Count)
			return;

		int effectId = listProduct [userSaveData.unlock_index].effectBussinessId;
		model.id = effectId;
		model.name = mDataList [effectId - 1].name;
		model.profit = listProduct [userSaveData.unlock_index].profit;
		model.speed = listProduct [userSaveData.unlock_index].speed;
		model.number = (int)listProduct [userSaveData.unlock_index].need_number;
		mAchieveAmin.showAmin (model);

		FacebookLogger.LogUnlockedAchievementEvent ("unlocked_achieve");
	}

	/// <summary>
	/// Shows all achievement animator.显示动画
	/// 完成一次多倍盈利数的动画，如由10变为20的变化
	/// </summary>
	public void ShowAllAchievementAnim ()
	{
		int unLockId = Singleton<NativeDataManager>.Instance.UnlockAllAchieveIndex - 1;
		long profit = 1;
		int speed = 1;
		int number = 0;

		var list = Singleton<UserDataManager>.Instance.GetAchievementRecord ();
		if (unLockId >= list.Count)
			return;

		AchieveModel achieveModel = list [unLockId];
		number = (int)achieveModel.need_number;
		speed = achieveModel.speed;
		profit = achieveModel.profit;

		AchievementAmin.AchievementAminModel model = new AchievementAmin.AchievementAminModel ();
		model.id = 11;
		model.name = "Everything";
		model.number = number;
		model.profit = profit;
		model.speed = speed;

		if (number != 0) {
			mAchieveAmin.showAmin (model);
		}
	}
}
