/*
 * Keeps a HUD sight for the grandparent enemy object. Start places a hidden targetSight on
 * Canvas2D. While the renderer is visible, each frame compares the enemy's distance from Player
 * with 100 units, shows or hides the sight and shield meter, and sets em.isRange. Leaving range or
 * view releases a lock through ShipMove unless it is launching. Destroyed removes the sight and
 * enemy, tells a shield generator's vessel, and adds any score.
 */
using UnityEngine;
using UnityEngine.UI;

public class VisibleSensor : MonoBehaviour {

	public GameObject targetSight;
	public bool isVisible;

	private GameObject parent;
	private GameObject player;
	private GameObject HUD2D;
	private GameObject canvas2D;
	
	private GameObject sight;
	private GameObject shieldMeter;
	
	private EnemyMove em;
	private ShipMove sm;
	
	private RectTransform rect;
	
	private Color blue;
	private Color none;	
	
	public float dist;

	// Use this for initialization
	void Start () {
		
		blue = new Color(0.0f,1.0f,1.0f,1.0f);
		none = new Color(0.0f,1.0f,1.0f,0.0f);
		
		// The enemy is two levels up, so this component must sit that deep beneath it.
		parent = transform.parent.parent.gameObject;
		player = GameObject.Find("Player");
		canvas2D = GameObject.Find("Canvas2D");
		
		em = parent.GetComponent<EnemyMove>();
		sm = player.GetComponent<ShipMove>();
		
		isVisible = false;
		
		sight = Instantiate(targetSight);
		sight.transform.SetParent(canvas2D.transform,false);
		sight.GetComponent<TargetSight>().target = parent;
		
		shieldMeter = sight.transform.FindChild("ShieldColor").gameObject;
		
		shieldMeter.SetActive(false);
		
		sight.GetComponent<Image>().color = none;
		
		rect = sight.GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(isVisible){
			dist = Vector3.Distance(parent.transform.position,player.transform.position);
			// Acting only when em.isRange changes keeps the colour swap and lock release from
			// repeating every frame.
			if(dist > 100.0f){
				if(em.isRange){
					em.isRange = false;
			
					sight.GetComponent<Image>().color = none;
					
					shieldMeter.SetActive(false);
					
					if(em.isLocked&&!sm.isLaunching){
						em.isLocked = false;
				
						sm.LockOff(parent);
				
					}
				}
			}else{
				if(!em.isRange){
					em.isRange = true;
			
					sight.GetComponent<Image>().color = blue;
					
					shieldMeter.SetActive(true);
				}
			}
		}
		
		// A sight hidden here while in range stays hidden, because em.isRange is already true and
		// blue is only set again on a range change or OnBecameVisible.
		if(rect.position.z < 0.0f){
			sight.GetComponent<Image>().color = none;
			
			shieldMeter.SetActive(false);
		}
	}
	
	void OnBecameVisible(){
		
		isVisible = true;
		if(Vector3.Distance(parent.transform.position,player.transform.position) > 100.0f){
			em.isRange = false;
			
			sight.GetComponent<Image>().color = none;
			
			shieldMeter.SetActive(false);
		}else{
			em.isRange = true;
			
			sight.GetComponent<Image>().color = blue;
			
			shieldMeter.SetActive(true);
		}
	}
	
	void OnBecameInvisible(){
		
		isVisible = false;
		
		// This covers the case where Destroyed has already removed the sight.
		if(sight != null){
	
			sight.GetComponent<Image>().color = none;
			
			shieldMeter.SetActive(false);
			
			if(em.isLocked&&!sm.isLaunching){
				em.isLocked = false;
				
				sm.LockOff(parent);
				
			}
		}
	}
	
	public void LockOff(){
		em.isLocked = false;
						
		sight.GetComponent<Image>().color = blue;
			
		shieldMeter.SetActive(true);
	}
	
	public void Destroyed(int category,int score){
		
		Destroy(sight);
		
		if(em.isLocked){
			sm.LockOff(parent);
		}
		
		if(parent.tag == "ShieldGenerator"){
			// The object three levels up must carry Vessel. This is how each generator lowers that
			// vessel's count.
			transform.parent.parent.parent.GetComponent<Vessel>().ReduceShield();
		}
		
		
		// A score of 0, as Vessel passes, leaves the tallies unchanged.
		if(score > 0){
			GM.score[category] += score;
			GM.numbers[category]++;
		}
		Destroy(parent);
		
	}
	
	public void Shield(float current,float max){
		
		// A ratio of 1 gives green (0,1,0), 0.5 gives yellow (1,1,0) and 0.25 gives orange
		// (1,0.5,0).
		float ratio = current/max;
		
		shieldMeter.GetComponent<Image>().fillAmount = ratio;
		
		if(ratio > 0.5f){
				shieldMeter.GetComponent<Image>().color = new Color(2.0f-ratio*2.0f,1.0f,0.0f,1.0f);
		}else{
				shieldMeter.GetComponent<Image>().color = new Color(1.0f,ratio*2.0f,0.0f,1.0f);
		}
	}
}
