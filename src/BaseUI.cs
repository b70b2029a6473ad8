/*
 * Shows a given text on the label held in messageLbl.
 */
using UnityEngine;

public class BaseUI : MonoBehaviour {

	public UILabel messageLbl;

	public void showMessage(string text){
		messageLbl.text = text;
	}
}
