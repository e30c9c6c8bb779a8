// Stand-in for the sprite GUI plug-in (EZ GUI): SpriteText, UIButton, POINTER_INFO, IUIObject,
// UIProgressBar and the input and value-changed delegates. Nothing is drawn; the host touches a
// button through UIButton.OnInput.
using System;
using UnityEngine;

public delegate void EZInputDelegate (ref POINTER_INFO ptr);

public delegate void EZValueChangedDelegate (IUIObject obj);

public interface IUIObject {
	GameObject gameObject { get; }
	string name { get; }
}

public struct POINTER_INFO {
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, RELEASE_OFF }

	public INPUT_EVENT evt;
	public IUIObject targetObj;
}

public class SpriteText : MonoBehaviour {
	public string Text = "";
	public Color color = Color.white;

	public Color Color { get { return color; } set { color = value; } }
}

public class UIProgressBar : MonoBehaviour {
	public float Value;
}

public class UIButton : MonoBehaviour, IUIObject {
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	public float width;
	public float height;
	public CONTROL_STATE controlState;
	public bool controlIsEnabled = true;
	public string methodToInvoke = "";
	public MonoBehaviour scriptWithMethodToInvoke;
	[NonSerialized] bool hidden;
	[NonSerialized] EZInputDelegate inputDelegates;
	[NonSerialized] EZValueChangedDelegate changedDelegates;

	public void SetSize (float w, float h) {
		width = w;
		height = h;
	}

	public void SetControlState (CONTROL_STATE state) { controlState = state; }
	public void Hide (bool hide) { hidden = hide; }
	public bool IsHidden () { return hidden; }
	public void AddInputDelegate (EZInputDelegate del) { inputDelegates += del; }
	public void AddValueChangedDelegate (EZValueChangedDelegate del) { changedDelegates += del; }

	// host: a touch on the button. A disabled button ignores it; a press makes it ACTIVE and any
	// other event NORMAL; a tap also calls the value-changed delegates and methodToInvoke.
	public void OnInput (POINTER_INFO.INPUT_EVENT evt) {
		if (!controlIsEnabled || controlState == CONTROL_STATE.DISABLED) return;
		controlState = evt == POINTER_INFO.INPUT_EVENT.PRESS ? CONTROL_STATE.ACTIVE : CONTROL_STATE.NORMAL;
		POINTER_INFO ptr = new POINTER_INFO { evt = evt, targetObj = this };
		if (inputDelegates != null) inputDelegates (ref ptr);
		if (evt != POINTER_INFO.INPUT_EVENT.TAP) return;
		if (changedDelegates != null) changedDelegates (this);
		if (scriptWithMethodToInvoke != null && methodToInvoke != "" && !Engine.Call (scriptWithMethodToInvoke, methodToInvoke, null))
			Debug.LogError ("Trying to Invoke method: " + scriptWithMethodToInvoke.GetType ().Name + "." + methodToInvoke + " couldn't be called.");
	}
}
