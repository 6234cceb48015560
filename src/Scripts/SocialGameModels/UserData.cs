/*
 * Serializable per-user record of identity, tokens and level, plus fields grouped for server sync.
 */
using UnityEngine;

[System.Serializable]
public class UserData
{
	public string uid = string.Empty;
	public string nickname = string.Empty;
	public string authToken = string.Empty;	
	public string pnToken = string.Empty;
	
	public int level = 0;
	
#region Server sync
	
	public double attackableAt;
	
	public UserOptionsData optionsData;
	
	
#endregion

}
