/*
 * AnimExe finds GOR by tag, plays the click sound and hides this object; for type 0 it also sets
 * iAInviteExe to 1 before calling AInviteExe with iAnimID.
 */
using UnityEngine;

public class EvenPublicAnim : MonoBehaviour
{
	public GOR GOR;

	public int iAnimID;

	public int iType;

	private void AnimExe()
	{
		this.GOR = GameObject.FindWithTag("GameSCR").GetComponent<GOR>();
		GameObject.FindWithTag("Aud_Click").GetComponent<AudioSource>().Play();
		this.gameObject.SetActive(value: false);
		if (this.iType == 0)
		{
			this.GOR.GUIListItem.iAInviteExe = 1;
			this.GOR.GUIListItem.AInviteExe(this.iAnimID);
		}
	}
}
