/*
 * Each time the object is enabled, fetches text from LO.String by mStringKey and writes it to this
 * object's UILabel.
 */
using UnityEngine;

public class csUILabelChangeText : MonoBehaviour {

	public string mStringKey = string.Empty;
	public string mValue = string.Empty;

	void OnEnable()
	{
		// With an empty key, the label's existing text stays unchanged.
		if( this.mStringKey == string.Empty ) return;
		
		string label = LO.String( this.mStringKey );
		
		// The "[VALUE]" token stays in the text when mValue is empty.
		if( this.mValue != string.Empty )
		{
			label = label.Replace( "[VALUE]", this.mValue );
		}
		
		UILabel uiLabel = this.gameObject.GetComponent< UILabel >();
		uiLabel.text = label;
	}
}
