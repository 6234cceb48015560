/*
 * Reading instance the first time loads the saved JSON user, or creates a new UserData if nothing
 * is saved. Changes to localUser are kept only when Save is called.
 */
using UnityEngine;

// The local player's user data, kept in the saved game.
public class UserDataManager
{
	const string LocalUserKey = "localUser";

	static UserDataManager _instance;

	public UserData localUser;

	public static UserDataManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new UserDataManager();
				_instance.localUser = PersistenceCached.HasKey(LocalUserKey)
					? JsonHelper.Deserialize<UserData>(PersistenceCached.GetString(LocalUserKey))
					: new UserData();
			}
			return _instance;
		}
	}

	public void Save()
	{
		PersistenceCached.SetString(LocalUserKey, JsonHelper.Serialize(localUser));
	}
}
