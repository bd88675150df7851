/*
 * Restricts UI clicks on an Image to the shape of a PolygonCollider2D on the same GameObject,
 * which must have one when Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIButtonImage : Image {

    private PolygonCollider2D ccollider;
    public void Awake() {
        ccollider = GetComponent<PolygonCollider2D>();
    }
    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) {
        return ccollider.OverlapPoint(screenPoint);
    }
}
