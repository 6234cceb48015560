using UnityEngine;

// Asks the player for a nickname; submitting it sets the local user's nickname through the server.
public class NicknamePromptUI : UIDialog
{
	public UILabel nicknameLabel;

	public string inputNickname
	{
		get { return nicknameLabel.text; }
		set { nicknameLabel.text = value; }
	}

	void OnSubmit()
	{
		NicknameApi api = new NicknameApi();
		api.callback = OnNicknameSet;
		api.SetNickname(inputNickname);
	}

	void OnNicknameSet(ApiResponse response)
	{
		if (!response.success)
		{
			SyncingDialog.OnSyncError(null);
			return;
		}
		UserDataManager.instance.localUser.nickname = response.dataString;
		UserDataManager.instance.Save();
		Close();
	}
}
