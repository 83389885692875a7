/*
 * Slides a warning panel in and out horizontally and fetches a remote image at start.
 * actualisation_info sets the text and colour, plays the warning sound, and sets timer_mess to
 * now+20. Update then eases the panel toward x=-5.6 and later toward x=-10.4.
 */
using UnityEngine;
using System.Collections;

public class WarningBulle : MonoBehaviour {

	public static float timer_mess = 1;
    public static Color couleur =Color.white;
    static public string texto;
    private Vector3 target_cache;
    private Vector3 target_visible;
    public GameObject BonusImg;
	public float smoothTime = 0.8f;
	
	private Vector3 velocity = Vector3.zero;
    public string url;

    /// <summary>
    /// Coroutine that downloads an image, wraps it in a sprite pivoted at its bottom-left corner
    /// and shows it on "LoadInternet". If the download fails, nothing changes.
    /// </summary>
    IEnumerator Loadimg()
    {

        url = "http://game-host.example/CV2/LoadCV.png";
        WWW www = new WWW(url);           // Start a download of the given URL

        yield return www;                 // wait until the download is complete

        if (www.error == null)            // no error signaled?
        {
            Texture2D texture = www.texture;
            Sprite sprite2 = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            GameObject.Find("LoadInternet").GetComponent<SpriteRenderer>().sprite = sprite2;
            GameObject.Find("LoadInternet").transform.localPosition = new Vector3(-11, 5.4f, 0f);
        }

    }

    void Start () {
       StartCoroutine(Loadimg());
		timer_mess = Time.time + 1;
		target_cache = new Vector3(-10.4f,transform.localPosition.y,transform.localPosition.z);
		target_visible = new Vector3(-5.6f,transform.localPosition.y,transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
		// After timer_mess, Update stops moving the panel. With a message at t=100 (timer 120),
		// the panel shows until t=110, hides until t=120, then stays still. At start, timer is
		// now+1, so the panel eases toward hidden for one second.
		if(Time.time > timer_mess) {
			return;
		}
     
	
		if (Time.time > timer_mess - 10) {
			transform.localPosition = Vector3.SmoothDamp(transform.localPosition, target_cache, ref velocity, smoothTime);	
		}else{
			transform.localPosition = Vector3.SmoothDamp(transform.localPosition, target_visible, ref velocity, smoothTime);	
        }
	}
	
	
	public static void actualisation_info(string newtext,Color newcouleur) {
		texto = newtext;
        GameObject.Find("TextWarning").transform.GetComponent<UnityEngine.UI.Text>().color = newcouleur;
        GameObject.Find("TextWarning").transform.GetComponent<UnityEngine.UI.Text>().text = newtext;
        timer_mess = Time.time+20;
       SoundEffectsHelper.Instance.MakeWarningInfo();
	}
}
