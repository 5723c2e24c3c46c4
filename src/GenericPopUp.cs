/*
 * Shows a one-button dialog. setPopUp fills the title, message and button texts and stores an
 * action key. Pressing the button plays a click, records policy agreement when the key is
 * "PolicyYes", and destroys the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GenericPopUp : MonoBehaviour
{
	public Text title;

	public Text msg;

	public Text buttonText;

	public string action;

	public AudioClip clicked;

	public AudioClip popupSound;

	private void Start()
	{
		Sound(popupSound);
	}

	private void Sound(AudioClip aud)
	{
		// The AudioSource must be on the same object, and nothing plays while Constants reports
		// sound off.
		if (Constants.isSoundOn())
		{
			GetComponent<AudioSource>().PlayOneShot(aud);
		}
	}

	public void setPopUp(string label, string des, string btnText, string act)
	{
		action = act;
		title.text = label;
		msg.text = des;
		buttonText.text = btnText;
	}

	public void PopUpAction()
	{
		Sound(clicked);
		if (!action.Equals("ok") && action.Equals("PolicyYes"))
		{
			PlayerPrefs.SetFloat("PolicyAgreed", 1f);
		}
		closePopUp();
	}

	public void closePopUp()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
