/*
 * Holds start and end anchor objects beside a required TweenTransform component.
 */
using UnityEngine;

[RequireComponent(typeof(TweenTransform))]
public class TweenTransformEx:MonoBehaviour {
    public GameObject FromAnchor;
    public GameObject ToAnchor;
}
