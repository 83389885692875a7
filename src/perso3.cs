/*
 * Animates a sprite sheet on this object's material by moving the texture offset across a grid of
 * frames. Start loads the sheet from Resources by name and sizes the grid and scale from its
 * width; callers such as NPJ_AUTO steer it through moving, directionAnim and change_apparence, and
 * Update reloads the sheet and advances a column every speed seconds.
 */
using UnityEngine;

public class perso3 : MonoBehaviour {

	public float offsetX;
	public float offsetY;
	
	public float tilingX = 0.143f;
	public float tilingY = (1.0f/4.0f);
	public float speed = 0.25f;
	public int framesX = 3;
	public int framesY = 4;
	
	private float lastChange;
	private int currentFrame;
    private int currentFrameY;
	
	private Texture mat1;
	public string directionAnim; 
	public bool moving;
	public string persoRessourcesName; 
	public bool Smallperso; 
	
	
	private string[] FairyRandom = new string[] { "Fairy", "Fairy2", "Fairy3","Fairy4", "Fairy5" };
	// Use this for initialization
	void Start () 
	{
        renderer.material.shader = Shader.Find ("Transparent/Cutout/Soft Edge Unlit");
		lastChange = 0.0f;
		currentFrame = 0;
		
		if(persoRessourcesName=="Fairy")
		{
				// One of the five fairy sheets is chosen and replaces the name, so later reloads
				// keep the same one.
				persoRessourcesName = FairyRandom[Random.Range(0,FairyRandom.Length)];
		}
		
		mat1 = Resources.Load<Texture>(persoRessourcesName);
		if(Smallperso)
		{
				transform.localScale = new Vector3(0.037f, 0.2f, -0.045f);
		}
		// Sheets wider than 199 pixels are read as four columns with 0.245 tiling, overriding the
		// inspector values.
		if(mat1.width > 199 )
		{
			tilingX = 0.245f;
			tilingY = 0.245f;
			framesX = 4;
			transform.localScale = new Vector3(0.06f, 0.2f, -0.08f);
		}
		if(mat1.width == 145)
		{
			transform.localScale = new Vector3(0.07f, 0.2f, -0.07f);
		}
		renderer.material.mainTextureScale = new Vector2(tilingX, tilingY);
		renderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);
         renderer.material.mainTexture = mat1 ;
	}
	
	public void change_apparence(string newSkin)
	{
		
        persoRessourcesName = newSkin;
		mat1 = Resources.Load<Texture>(newSkin);
         renderer.material.mainTexture = mat1 ;
	}
	
	
	// Update is called once per frame
	void Update () 
	{   
			// Reloaded every frame from persoRessourcesName, so a skin set by change_apparence
			// persists.
			mat1 = Resources.Load<Texture>(persoRessourcesName);
         renderer.material.mainTexture = mat1 ;
		if (Time.time - lastChange > (speed))
		{
			lastChange = Time.time;
			if(moving == true){
				currentFrame++;
			}
			
            // Rows: haut 0, gauche 1, droite 2, bas 3; any other value such as stop keeps the
            // previous row.
            if(directionAnim == "gauche")
			{ 
                currentFrameY = 1;
			}
			else if(directionAnim == "droite")
			{ 
                currentFrameY = 2;
			}
			
			if(directionAnim == "haut"){currentFrameY = 0;}
			if(directionAnim == "bas"){currentFrameY = 3;}
			
			// With framesX = 3 and tilingX = 0.143 the x offsets cycle 0, 0.143, 0.286; with bas
			// the y offset is 3 × 0.25 = 0.75.
			if(currentFrame > framesX-1)  { currentFrame = 0; }
			renderer.material.mainTextureOffset = new Vector2(currentFrame*tilingX, currentFrameY * tilingY);
			
		}
	}
}
