/*
 * Shows coloured text in the child FrontMessage, blinking on request, and hides it on
 * FrontMessageOff; Start fetches the Text, so it must run before either call.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDControl : MonoBehaviour {

	private Text frontMessage;
	private bool blink;
	private float blinkTime;

	void Start () {
		frontMessage = transform.FindChild("FrontMessage").GetComponent<Text>();
	}

	void Update () {
		// A blinking message is shown for the first half of each second.
		if(blink){
			blinkTime += Time.deltaTime;
			frontMessage.enabled = blinkTime % 1.0f < 0.5f;
		}
	}

	public void FrontMessage(Color col,string message,bool blink){
		frontMessage.color = col;
		frontMessage.text = message;
		frontMessage.enabled = true;
		this.blink = blink;
		// Restarting the clock makes every new blinking message begin in its shown half.
		blinkTime = 0;
	}

	public void FrontMessageOff(){
		blink = false;
		frontMessage.enabled = false;
	}
}
