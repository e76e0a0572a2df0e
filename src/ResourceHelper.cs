/*
 * Points sprites at the right atlas and folder for the current level. Event levels use the event
 * atlas under Level_Event/; other levels use the level atlas under Level_ followed by the current
 * level id.
 */
using UnityEngine;
public class ResourceHelper : Singleton<ResourceHelper>
{
	private UIAtlas eventAtlas = null;
	private UIAtlas _LevelMainAtlas = null;

	public UIAtlas _EventAtlas{
		get {
			// The event atlas is fetched on first use rather than in the constructor.
			if (eventAtlas == null) {
				eventAtlas = Singleton<AssetBundleManager>.Instance.EventBundleModel.EventAtlas;
			}
			return eventAtlas;
		}
	} 

	public ResourceHelper()
	{
		if (_LevelMainAtlas == null) { 
			_LevelMainAtlas = ResourceUtils.GetAtlas("LevelAtals",true);
		}
	}

	public void SetSpriteByLevel(ref UISprite sprite, string spriteName)
	{
		if (LevelManager.Instance.IsLevelEvent()) {
			sprite.atlas = _EventAtlas;
			sprite.spriteName = "Level_Event/" + spriteName;
		} else {
			sprite.atlas = _LevelMainAtlas;
			sprite.spriteName = "Level_" + LevelManager.Instance.GetCurrentLevel () + "/" + spriteName;
		}
	}
}
