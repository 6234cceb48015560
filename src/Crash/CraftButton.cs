using System;
using UnityEngine;

public class CraftButton : MonoBehaviour
{
	/// <summary>
	/// Seconds a press must be held before crafting repeats; at or below 0.001 holding never
	/// repeats.
	/// </summary>
	public float repeatHoldTime;
	public float repeatDelay = 0.2f;
	public string onStartText = string.Empty;
	public Craft craft;
	public CraftQueue craftQueue;
	public UILabel buttonLabel;
	public UISprite background;

	private UIStandardButton standardButton;

	private float pressDownTime;
	private float lastRepeatTime;
	/// <summary>
	/// Set once a held press has crafted, so the click that follows the release is swallowed
	/// instead of crafting again.
	/// </summary>
	private bool _clickCanceled;
	private bool _isPressingDown;

	private void Start()
	{
		standardButton = GetComponent<UIStandardButton>();
	}

	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			_isPressingDown = true;
			_clickCanceled = false;
			pressDownTime = Time.realtimeSinceStartup;
		}
		else
		{
			_isPressingDown = false;
		}
	}

	void OnClickEnabled(bool isEnabled)
	{
		// Disabling the click cancels both the pending click and any repeat in progress.
		_clickCanceled = !isEnabled;
		_isPressingDown = isEnabled;
	}

	void Update()
	{
		if(!_isPressingDown || repeatHoldTime <= 0.001f)
		{
			return;
		}

		// With a hold time of 0.5 and a delay of 0.2, a press at t=10 first repeats just after
		// 10.5, then about every 0.2 s.
		bool isPressingLongEnough 	= Time.realtimeSinceStartup - pressDownTime > repeatHoldTime;
		bool repeatTimeIsElapsed 	= Time.realtimeSinceStartup - lastRepeatTime > repeatDelay;
		if(isPressingLongEnough && repeatTimeIsElapsed)
		{
			lastRepeatTime = Time.realtimeSinceStartup;
			bool didCraft = AttemptStartCraft();
			_clickCanceled = true;
			if(didCraft)
			{
				AudioHelper.Play("ui_button_up");
			}
			else
			{
				AudioHelper.Play("ui_button_down");
				// A failed attempt ends the repeat until the next press.
				_isPressingDown = false;
				standardButton.ActAsDefault();
			}
		}
	}

	void OnClick()
	{
		// During this tutorial step, clicks on any other craft are ignored.
		if(!TutorialManager.HasCompletedTutorial
			&& TutorialManager.IsOnStep(TutorialState.Step5_UpgradeFootmen)
			&& craft.craftId != "cftUpFtmDmg")
		{
			return;
		}

		if(_clickCanceled)
		{
			_clickCanceled = false;
			return;
		}

		AttemptStartCraft();
	}

	private bool AttemptStartCraft()
	{
		// The queue is assigned before each attempt so the craft starts into this button's queue.
		craft.craftQueue = craftQueue;

		ActionAttemptResult result = craft.AttemptStartCraft();

		switch(result)
		{
		case ActionAttemptResult.Success:
		{
			ShowStartMessage();
			return true;
		}
		case ActionAttemptResult.MissingResources	:	NeedMoreResourcesDialog.ShowCraftButtonStartDialog(this); break;
		case ActionAttemptResult.MissingPremiumResources:	UIDialogManager.ShowPremiumPurchaseDialog();	break;
		}

		// Results other than the three handled ones return false with no dialog.
		return false;
	}

	public void ShowStartMessage()
	{
		if(onStartText.Length > 0 && TutorialManager.HasCompletedTutorial)
		{
			string message = onStartText;

			// Placeholders are filled from the first output only, so the craft needs at least one
			// output.
			ResourceBase outputResource = craft.outputs[0].resource;

			message = message.Replace("{outputAmount}", outputResource.getDisplayValue(craft.outputs[0].currentValue));
			message = message.Replace("{outputResourceName}", outputResource.resourceName);
			message = message.Replace("{outputResourceNameAuto}", outputResource.GetResourceNameAuto(craft.outputs[0].currentValue));

			craftQueue.errorQueue.AddString(message);
		}
	}
}
