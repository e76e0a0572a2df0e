using UnityEngine;

public class EventIconIndicator : MonoBehaviour
{
	public UISprite Sprite;

	private void OnEnable()
	{
		if ((bool)Sprite)
		{
			Sprite.spriteName = Singleton<AdventureEventManager>.Instance.CurrentEventIconSprite;
		}
	}
}
