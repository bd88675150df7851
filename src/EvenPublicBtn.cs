/*
 * A generic button that, on pointer click, finds GOR by tag, plays the click sound and dispatches
 * iBtnID by iType: 0 goes to the invite action, 1 to armament info, and other types do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(EventTrigger))]
public class EvenPublicBtn : MonoBehaviour
{
	public GOR GOR;

	public int iBtnID;

	public int iType;

	private void Start()
	{
		// Start adds the click entry to the EventTrigger that RequireComponent guarantees, so
		// OnClick can only fire once Start has run.
		Button component = base.GetComponent<Button>();
		EventTrigger eventTrigger = component.gameObject.GetComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback = new EventTrigger.TriggerEvent();
		entry.callback.AddListener(OnClick);
		eventTrigger.triggers.Add(entry);
	}

	private void OnClick(BaseEventData pointData)
	{
		this.GOR = GameObject.FindWithTag("GameSCR").GetComponent<GOR>();
		GameObject.FindWithTag("Aud_Click").GetComponent<AudioSource>().Play();
		switch (this.iType)
		{
		case 0:
			this.GOR.GUIListItem.AInviteExe(this.iBtnID);
			break;
		case 1:
			this.GOR.GUIArmament.ShowArmamentInfo(this.iBtnID);
			break;
		}
	}
}
