using UnityEngine;

public class Craft : MonoBehaviour
{
	public string craftId;
	public ResourceBundle[] inputs = new ResourceBundle[0];
	public ResourceBundle[] outputs = new ResourceBundle[0];
	public ResourceBundle[] requirements = new ResourceBundle[0];
	public ResourceBundle[] unlockRequirements = new ResourceBundle[0];
	public ResourceBundleBase craftDuration = new ResourceBundleBase();
}
