/*
 * On Start, anchors this object's UIWidget to the "UI Root" object, adding a widget if none
 * exists. Each edge's absolute offset is set from the matching serialized TargetInfo distance.
 * With the default distances of 0, each edge sits directly on the root's edge.
 */
using UnityEngine;

/// <summary>
///We can change our screen proportion to fullscreen.
///just add this script to Background object.
/// </summary>
public class FullScreenTransform : MonoBehaviour {
	private GameObject _UIRoot;
	[SerializeField]
	private TargetInfo left = new TargetInfo(BasePoint.TargetLeft, 0);
	[SerializeField]
	private TargetInfo right = new TargetInfo(BasePoint.TargetRight, 0);
	[SerializeField]
	private TargetInfo top = new TargetInfo(BasePoint.TargetTop, 0);
	[SerializeField]
	private TargetInfo bottom = new TargetInfo(BasePoint.TargetBottom, 0);
	// Use this for initialization
	void Start ()
	{
		// GameObject.Find returns null when no active object is named "UI Root", and reading
		// .gameObject on that null throws.
		_UIRoot = GameObject.Find("UI Root").gameObject;
		ResetSize ();
    }

	private void ResetSize () 
	{
		var widget = gameObject.GetComponent<UIWidget> ();
		if (widget == null) {
			widget = gameObject.AddComponent<UIWidget> ();
		}

		widget.SetAnchor (_UIRoot);
		// Which edge each distance applies to is fixed by the field it comes from here, not by its
		// point value.
		widget.leftAnchor.absolute = left.distance;
		widget.rightAnchor.absolute = right.distance;
		widget.bottomAnchor.absolute = bottom.distance;
		widget.topAnchor.absolute = top.distance;
	}

	public enum BasePoint{
		TargetLeft = 1,
		TargetRight = 2,
		TargetBottom = 3,
		TargetTop = 4
	}

	[System.Serializable]
	public class TargetInfo{
		public BasePoint point;
		public int distance;

		public TargetInfo(BasePoint point, int distance){
			this.point = point;
			this.distance = distance;
		}
	}
}
