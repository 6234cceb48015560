[System.Serializable]
public class UpgradeCurve
{
	public double constant;
	public double linearConst;
	public float[] manualValue;
}
