/*
 * Writes a title and a description into its two assigned labels.
 */
using UnityEngine;

public class DescriptionUiController : MonoBehaviour {

	public UILabel titleLbl;
	public UILabel descriptionLbl;

	public void setDescription(string title, string description){
		titleLbl.text = title;
		descriptionLbl.text = description;
	}
}
