/*
 * Hides its object on wake; Start then shows it in development mode and destroys it otherwise.
 */
using UnityEngine;

public class DevModeIndicator : MonoBehaviour
{	

	private void Awake()
	{
		Rendering.Hide(transform);
	}
	
	private void Start ()
	{
		if (!App.developmentMode)
		{
			Destroy(gameObject);
		}
		else
		{
			Rendering.Show(transform);
		}
	}
}
