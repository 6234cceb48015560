/*
 * Each call sends one nickname_api request: one asks for a random nickname, the other sets the
 * given one.
 */
using UnityEngine;

public class NicknameApi : BaseApi
{
	protected override string apiController { get { return "nickname_api"; } }

	public void GetRandomNickname()
	{
		Send(new ApiRequest("getRandomNickname"));
	}

	public void SetNickname(string nickname)
	{
		ApiRequest request = new ApiRequest("setNickname");
		request.AddField("nickname", nickname);
		Send(request);
	}
}
