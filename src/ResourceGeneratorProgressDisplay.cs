using UnityEngine;

// The time left on a generator, such as a running upgrade.
public class ResourceGeneratorProgressDisplay : MonoBehaviour
{
	public UILabel sliderLabel;
	public UILabel timeLabel;

	[HideInInspector]
	public ResourceGenerator resourceGenerator;

	public void Initialize()
	{
		Update();
	}

	public void DeInitialize()
	{
		resourceGenerator = null;
	}

	void Update()
	{
		if (resourceGenerator != null)
		{
			timeLabel.text = Mathf.CeilToInt((float)resourceGenerator.timeRemaining) + "s left";
		}
	}
}
