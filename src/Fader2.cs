/*
 * After EraseAll, raises the Image's alpha by speed per second up to 1; at speed 1 a clear image
 * is opaque in one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fader2 : MonoBehaviour {

	public float speed = 1.0f;

	private Image image;
	private bool erasing;

	void Start () {
		image = GetComponent<Image>();
	}

	void Update () {
		if(erasing){
			Color col = image.color;
			col.a = Mathf.Min(col.a + speed * Time.deltaTime,1.0f);
			image.color = col;
		}
	}

	public void EraseAll(){
		erasing = true;
	}
}
