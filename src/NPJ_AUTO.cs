/*
 * Wanders a character at random inside a rectangle around its spawn point. Start fixes the
 * rectangle, FixedUpdate draws a new heading string from Titles at random intervals, and
 * animation_direction turns that string into a step while setting the child perso3's moving and
 * directionAnim. Clicks and trigger contacts overwrite the same heading, so whichever wrote last
 * drives the next physics step.
 */
using UnityEngine;

public class NPJ_AUTO : MonoBehaviour 
{
	public float LimitXmin;
	public float LimitXmax;
	public float LimitYmin;
	public float LimitYmax;
	
	public string nom = "Unknown";
	public int age = 20;
	public int ageMax = 60;
	public int vie = 100;
	public float speed = 0.5f;
	public Vector2 direction = new Vector2(-1, 0);
	public string directionString="bas";
	private float LIFETIME = 20.0f;
	public float PAUSETIME = 60.0f;
	private float TIME1s = 1.0f;
	/// <summary>
	/// With six entries and "stop" listed twice, each draw picks stop with a 2-in-6 chance; the int
	/// Random.Range excludes its upper bound, so indices 0 to 5 are reachable.
	/// </summary>
	public string[] Titles = new string[] { "haut", "bas","gauche","droite","stop","stop"};	
	
	public float maxdeplacementX = 2.0f;
	public float maxdeplacementY = 1.0f;
	
	public float speedbaby = 0.5f; 
	
   	public bool lockmove = true;
	
	void Start () 
	{ 
		speed = 0.5f;
		// Bounds are fixed once from the spawn position: spawning at x = 3 with maxdeplacementX =
		// 2 allows x between 1 and 5.
		LimitXmin = transform.position.x - maxdeplacementX;
		LimitXmax = transform.position.x + maxdeplacementX;
		LimitYmin = transform.position.y - maxdeplacementY;
		LimitYmax = transform.position.y + maxdeplacementY;
		if(nom=="Mouton")
			gameObject.GetComponentInChildren<perso3>().change_apparence("Mouton2");
	}
	
	
	void FixedUpdate() 
	{
		if ( LIFETIME < Time.time ) {
			LIFETIME = Time.time + PAUSETIME;
		}
		
		if ( TIME1s < Time.time ) {
			speed = Random.Range(0.1f, 0.5f);
			TIME1s = Time.time + Random.Range(0.5f,5.0f);
			directionString = Titles[Random.Range(0, Titles.Length)];	
		}
	
            animation_direction(directionString);
	}
	

    public void OnTriggerEnter2D(Collider2D coll) 
	{
		// No branch in animation_direction matches this capitalised value, so its final else
		// treats it as stop until the next timed or clicked pick.
		directionString = "Stop";      
    }

	
	void OnMouseDown()
	{
		speed = Random.Range(0.1f, 0.5f);
		TIME1s = Time.time + Random.Range(0.5f,5.0f);
		directionString = Titles[Random.Range(0, Titles.Length)];
	}
	
	public void animation_direction(string orientation)
	{
		// Reset first so a heading that has reached its bound, turned into stop below, produces no
		// movement.
		direction = Vector2.zero;
		if(orientation=="gauche")
		{
			if(gameObject.transform.position.x > LimitXmin){
				direction =  new Vector2(-1,0);
			}else{         
				orientation = "stop";
				gameObject.GetComponentInChildren<perso3>().moving = false;
			}
		}
		else if(orientation=="droite")
		{
			if(gameObject.transform.position.x < LimitXmax){
				direction =  new Vector2(1,0);
			}else{                         
				orientation =  "stop";
				gameObject.GetComponentInChildren<perso3>().moving = false;
			}		
		}
		else if(orientation=="bas")
		{
			if(gameObject.transform.position.y > LimitYmin){
				direction =  new Vector2(0,-1);
			}else{
				orientation =  "stop";
				gameObject.GetComponentInChildren<perso3>().moving = false;
			}
		}
		else if(orientation=="haut")
		{
			if(gameObject.transform.position.y < LimitYmax){
				direction =  new Vector2(0,1);
			}else{            
				orientation =  "stop";
				gameObject.GetComponentInChildren<perso3>().moving = false;
			}
		}
		else if(orientation=="stop")
		{
			gameObject.GetComponentInChildren<perso3>().moving = false;
		}else {
			orientation =  "stop";
			gameObject.GetComponentInChildren<perso3>().moving = false;
		}
		
		if(orientation != "stop")
		{
			gameObject.GetComponentInChildren<perso3>().moving = true;
			gameObject.GetComponentInChildren<perso3>().directionAnim = orientation;
			// Step length is speedbaby times the frame time: at 0.5 and a 0.02 s physics step the
			// character moves 0.01 units.
			Vector3 vRacine = new Vector3(speedbaby*direction.x,speedbaby*direction.y,0);			
			vRacine *= Time.deltaTime;
			transform.Translate(vRacine);
		}
		
		if(lockmove==false)
		{
			// With lockmove false this step runs even for stop; direction is then zero, so nothing
			// moves but perso3 is still flagged as moving.
			gameObject.GetComponentInChildren<perso3>().moving = true;
			gameObject.GetComponentInChildren<perso3>().directionAnim = orientation;
			Vector3 vRacine = new Vector3(speedbaby*direction.x,speedbaby*direction.y,0);			
			vRacine *= Time.deltaTime;
			transform.Translate(vRacine);
		}	
	}	
}
