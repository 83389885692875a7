/*
 * Turns a UI InputField into a name-entry box. When editing ends with non-empty text, the text is
 * appended to an output log and saved as the player's name in scene objects, PlayerPrefs and
 * SauvegardeScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextInput : MonoBehaviour
{
	
	private InputField input;
	private InputField.SubmitEvent se;
	
	public Text output;
	
	// Use this for initialization
	void Start()
	{
		input = gameObject.GetComponent<InputField>();
		se = new InputField.SubmitEvent();
		se.AddListener(SubmitInput);
		// This replaces the whole onEndEdit event, so any listeners assigned before Start are
		// dropped. SubmitInput also fires when the field loses focus.
		input.onEndEdit = se;
	}

	private void SubmitInput(string arg0)
	{
		// Empty input is ignored. The field is cleared only after a name has been accepted.
		if (arg0 != ""){
			string prevText = output.text;	
			string newText = prevText + "\n" + arg0;
			output.text = newText;
			input.text = "";
            if (arg0 != string.Empty) {
                GameObject.Find("NameVillagois").GetComponent<TextMesh>().text = arg0;
                // PlayerPrefs keeps the name under "NOM_USER" across sessions.
                PlayerPrefs.SetString("NOM_USER", (arg0));
                GameObject.Find("TEXTIDPERSO").GetComponent<TextMesh>().text = (arg0);
                SauvegardeScript.USER_NOM = arg0;
            }

		}	
	}
}
