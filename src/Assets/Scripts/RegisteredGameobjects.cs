using UnityEngine;
using System.Collections.Generic;

// Scene objects register themselves under a name, so that prefabs can find them.
public class RegisteredGameobjects : MonoBehaviour
{
	public RegisteredGameObjectNames registeredName;

	static Dictionary<RegisteredGameObjectNames, GameObject> _registered = new Dictionary<RegisteredGameObjectNames, GameObject>();

	void Awake()
	{
		_registered[registeredName] = gameObject;
	}

	public static GameObject GetGameObjectByName(RegisteredGameObjectNames objectName)
	{
		GameObject found;
		_registered.TryGetValue(objectName, out found);
		return found;
	}
}
