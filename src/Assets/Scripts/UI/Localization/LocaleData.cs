/*
 * Holds the entries that Locale reads into its dictionary.
 */
using UnityEngine;

public class LocaleData : MonoBehaviour
{
	public LocaleString[] localeStrings = new LocaleString[0];
}
