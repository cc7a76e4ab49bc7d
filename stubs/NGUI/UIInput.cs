// Stand-in for NGUI (UIInput): a text field that keeps its value and runs its onSubmit delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	// What NGUI does when the player presses enter in the field; the host calls it after typing.
	public void Submit()
	{
		EventDelegate.Execute(onSubmit);
	}
}
