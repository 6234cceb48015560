/*
 * Builds a UserData from a parsed server dictionary. uid is required, while nickname, level and
 * attackableAt are optional, and options always start fresh.
 */
using System.Collections.Generic;

public static class UserDataFactory
{
	// a user as the server sends it
	public static UserData FromDictionary(Dictionary<string, object> dict)
	{
		UserData user = new UserData();
		user.uid = dict["uid"].ToString();
		if (dict.ContainsKey("nickname"))
		{
			user.nickname = dict["nickname"].ToString();
		}
		if (dict.ContainsKey("level"))
		{
			// The value must be a boxed double or the unboxing throws; the cast then truncates, so
			// 7.0 becomes 7.
			user.level = (int)(double)dict["level"];
		}
		if (dict.ContainsKey("attackableAt"))
		{
			user.attackableAt = (double)dict["attackableAt"];
		}
		user.optionsData = new UserOptionsData();
		return user;
	}
}
