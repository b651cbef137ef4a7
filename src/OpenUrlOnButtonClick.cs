/*
 * Opens a store page built from the prefix plus androidURL when clicked.
 */
using UnityEngine;

public class OpenUrlOnButtonClick : MonoBehaviour {

	public string appleId;
	public string androidURL;
 
	void OnClick() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + androidURL);

    }
}
