/*
 * Builds Resources folder paths for atlases, UI prefabs and materials and loads them with
 * Resources.Load, which returns null when nothing exists at the path.
 */
using UnityEngine;

public class ResourceUtils
{
	private const string DEFAULT_ATLAS_PATH = "Atlas/{0}/Atlas/{1}";
	private const string DEFAULT_COMMON_PREFAB_PATH = "Prefabs/UI/Common/";
	private const string DEFAULT_EVENT_PREFAB_PATH = "Prefabs/UI/Event/";

	private const string ATLAS_LEVEL_PATH = "Level_";

	public static UIAtlas GetAtlas (string atlasName, bool isCommon = true)
	{
		UIAtlas atlas;
		if (isCommon) {
			// For atlasName "Main" this loads "Atlas/Common/Atlas/Main"; passing isCommon false
			// swaps "Common" for "Event".
			atlas = Resources.Load<UIAtlas> (string.Format (DEFAULT_ATLAS_PATH, "Common", atlasName));
		} else {
			atlas = Resources.Load<UIAtlas> (string.Format (DEFAULT_ATLAS_PATH, "Event", atlasName));
		}
		return atlas;
	}

	public static GameObject LoadPrefabs (string prefabPath, bool isEventScene = false)
	{
		GameObject obj;
		// The event folder is used only when the caller allows it and the current level is an
		// event level; otherwise the common folder is used.
		if (LevelManager.Instance.IsLevelEvent () && isEventScene) {
			obj = Resources.Load<GameObject> (DEFAULT_EVENT_PREFAB_PATH + prefabPath);
		} else {
			obj = Resources.Load<GameObject> (DEFAULT_COMMON_PREFAB_PATH + prefabPath);
		}
		return obj;
	}

	public static Material LoadMeterial (string meterialPath)
	{
		Material meterial = Resources.Load<Material> (meterialPath);
		return meterial;
	}
}
