/*
 * Sets the label's text once, at start, to the locale string found under the reference name.
 */
using UnityEngine;

public class UILocalizedLabel : MonoBehaviour
{
    public string localeReferenceName;
    public UILabel targetLabel;

	// Use this for initialization
	void Start ()
    {
        targetLabel.text = Locale.GetString(localeReferenceName);
	}
	
	
}
