/*
 * A recipe that turns inputs into outputs over time. AttemptStartCraft checks the unlocks,
 * requirements and inputs, then pays the inputs, adds the outputs to their crafting counts and
 * hands itself to craftQueue, which must already be set. Later, CompleteCraft moves those outputs
 * from crafting into available, within the capacity. UpgradeList holds the crafts whose unlocks
 * are checked when ofThisCraft is false.
 */
using UnityEngine;

public class Craft : MonoBehaviour
{
	public string craftId;
	public ResourceBundle[] inputs = new ResourceBundle[0];
	public ResourceBundle[] outputs = new ResourceBundle[0];
	public ResourceBundle[] requirements = new ResourceBundle[0];
	public ResourceBundle[] unlockRequirements = new ResourceBundle[0];
	public ResourceBundleBase craftDuration = new ResourceBundleBase();
	public CraftList UpgradeList;

	[HideInInspector]
	public CraftQueue craftQueue;

	// pays the inputs, counts the outputs as crafting and queues the craft
	public ActionAttemptResult AttemptStartCraft()
	{
		if (!UnlockRequirementsCovered(true))
		{
			return ActionAttemptResult.Locked;
		}

		// Requirements are only checked, never paid.
		foreach (ResourceBundle requirement in requirements)
		{
			if (requirement.resource.availableCount < requirement.currentValue)
			{
				return ActionAttemptResult.MissingResources;
			}
		}

		ActionAttemptResult result = ActionAttemptResult.Success;
		// A missing premium input returns at once; other shortfalls are recorded and the loop goes
		// on, so a premium shortfall found later still takes precedence.
		foreach (ResourceBundle input in inputs)
		{
			if (input.resource.availableCount < input.currentValue)
			{
				if (input.resource is ResourcePremium)
				{
					return ActionAttemptResult.MissingPremiumResources;
				}
				result = ActionAttemptResult.MissingResources;
			}
		}
		if (result != ActionAttemptResult.Success)
		{
			return result;
		}

		// Every cost is read before any is paid, since a bundle's value can read a count that
		// paying another input changes.
		double[] costs = new double[inputs.Length];
		for (int i = 0; i < inputs.Length; i++)
		{
			costs[i] = inputs[i].currentValue;
		}
		for (int i = 0; i < inputs.Length; i++)
		{
			inputs[i].resource.availableCount -= costs[i];
		}
		foreach (ResourceBundle output in outputs)
		{
			output.resource.craftingCount += output.currentValue;
		}

		craftQueue.AddCraft(this);
		return ActionAttemptResult.Success;
	}

	// ofThisCraft: this craft's own unlock requirements; else whether any of its upgrades is unlocked
	public bool UnlockRequirementsCovered(bool ofThisCraft)
	{
		if (!ofThisCraft)
		{
			// UpgradeList must be set on this path; an empty list gives false.
			foreach (Craft upgrade in UpgradeList.crafts)
			{
				if (upgrade.UnlockRequirementsCovered(true))
				{
					return true;
				}
			}
			return false;
		}

		foreach (ResourceBundle requirement in unlockRequirements)
		{
			if (requirement.resource.availableCount < requirement.currentValue)
			{
				return false;
			}
		}
		return true;
	}

	public void CompleteCraft()
	{
		foreach (ResourceBundle output in outputs)
		{
			// Crafting drops by the full amount even when the capped add keeps less of it in
			// available.
			double amount = output.currentValue;
			output.resource.craftingCount -= amount;
			output.resource.availableCountCapped += amount;
		}
	}
}
