/*
 * Picks the loading texture material by screen shape when the object wakes.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Networking;


public class LoadingView : MonoBehaviour
{
	[SerializeField]
	private UITexture _Texture;

	private Material normalMaterial;
	private Material ipadMaterial;

	private void Awake ()
	{
		normalMaterial = ResourceUtils.LoadMeterial ("Atlas/Common/Material/LoadingMaterial");
		ipadMaterial = ResourceUtils.LoadMeterial ("Atlas/Common/Material/IpadLoadingMaterial");

		// The float casts avoid integer division. A 1080x1920 screen gives 0.5625 and uses the
		// normal material; 1536x2048 gives 0.75 and uses the pad one.
		if ((float)Screen.width / (float)Screen.height > 0.6) {
			_Texture.material = ipadMaterial;
		} else {
			_Texture.material = normalMaterial;
		}
	}


}
