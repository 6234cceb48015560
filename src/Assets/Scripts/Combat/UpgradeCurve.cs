using UnityEngine;

[System.Serializable]
public class UpgradeCurve
{
	public double constant;
	public double linearConst;
	public float[] manualValue;

	// manualValue[level] when it has entries, else constant + linearConst * level
	public double GetValue(int level)
	{
		if (manualValue != null && manualValue.Length > 0)
		{
			return manualValue[Mathf.Clamp(level, 0, manualValue.Length - 1)];
		}
		return constant + linearConst * level;
	}
}
