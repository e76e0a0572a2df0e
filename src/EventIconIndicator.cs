/*
 * Sets the attached sprite to the active event's icon each time the object is enabled.
 */
using UnityEngine;

public class EventIconIndicator : MonoBehaviour
{
	public UISprite Sprite;

	private void OnEnable()
	{
		if (Sprite)
		{
			Sprite.spriteName = Singleton<AdventureEventManager>.Instance.CurrentEventIconSprite;
		}
	}
}
