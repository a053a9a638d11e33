using UnityEngine;

/// <summary>
/// Base of every button: a click on its collider calls DoButton. The plain button sends message to
/// target, so one button serves every public menu method.
/// </summary>
public class buttonClass : MonoBehaviour {
	
	public GameObject target;
	public string message;
	
	void OnMouseDown () {
		DoButton();
	}
	
	public virtual void DoButton () {
		target.SendMessage(message);
	}
	
}
