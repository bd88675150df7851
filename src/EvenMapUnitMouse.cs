using UnityEngine;

public partial class EvenMapUnit : MonoBehaviour
{
	/// <summary>
	/// The mouse position as a world point on the map plane (z 0), which OnMouseDown and
	/// OnMouseDrag compare.
	/// </summary>
	private void ConvertMousePos(out Vector3 vPos)
	{
		vPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		vPos.z = 0f;
	}
}
