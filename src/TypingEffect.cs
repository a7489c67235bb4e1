/*
 * Types out the Text component's starting string one letter at a time. It then either hides its
 * parent panel and turns on Vacuum input, or returns to StartMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TypingEffect : MonoBehaviour {

	public float letterPause = 0.2f;
	public AudioSource TypingSound;
	string message;
	Text textComp;
	public int Type;
	public Vacuum vacum;

	// Use this for initialization
	void Start () {
		textComp = GetComponent<Text>();
		// The label's text in the scene becomes the message, and the label is cleared so that
		// typing starts from nothing.
		message = textComp.text;
		textComp.text = string.Empty;
		StartCoroutine(TypeText ());
	}
	
	IEnumerator TypeText () {
		foreach (char letter in message.ToCharArray()) {
			textComp.text += letter;
			// Each letter waits one frame plus letterPause before the next appears.
			yield return 0;
			yield return new WaitForSeconds (letterPause);
		}
		TypingSound.Stop();
		// Type 1 waits 2 seconds before handing control to Vacuum, and any other value waits 3
		// seconds and then loads StartMenu.
		if(Type == 1)
		{
			yield return new WaitForSeconds (2f);
			vacum.NotFinished = true;
			transform.parent.gameObject.SetActive(false);
		} else
		{
			yield return new WaitForSeconds (3f);
			SceneManager.LoadScene("StartMenu");
		}
	}
}
