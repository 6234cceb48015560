/*
 * Shows the selected unit's name plus either its upgrade choices or, while an upgrade runs, a
 * progress bar, and completes upgrades once their generator fires. Every redraw goes through
 * UpdateDisplay, which first tears down the previous state via Cleanup and then picks a branch by
 * hasUpgrades and isUpgrading. The selected unit is read live from the scenario on each access, so
 * scenario must be assigned before Update or any display call runs. Close clears the selection and
 * shows the bottom buttons that Cleanup hid.
 */
using UnityEngine;

public class UpgradeDisplayManager : MonoBehaviour
{
    public UILabel unitLabel;
    public UIGrid displayGrid;
    public ResourceGeneratorProgressDisplay generatorProgressDisplay;
    public MessageQueue errorQueue;

    [HideInInspector]
    public Scenario scenario;

    UpgradeDisplay _upgradeDisplayPrefab;

    void Start()
    {
        _upgradeDisplayPrefab = PrefabReference.GetReference<UpgradeDisplay>("Interface/UpgradeDisplay");
    }


    void Update()
    {
        // Polled every frame; once the upgrade generator's event has elapsed at least once,
        // completion is attempted and the display is redrawn whether or not it succeeded.
        if(hasUpgrades && unit.isUpgrading && unit.upgradeComponent.generator.generatorEvent.elapsedCount >= 1)
        {
            if(unit.currentSkin.AttemptUpgradeCompletion())
            {
                unit.OnUpgradeComplete();
            }
            unit.currentSkin.UpdateUpgradeSkins();
            UpdateDisplay();
        }
    }


    public void Close()
    {
        if(unit != null)
        {
            scenario.selectedUnit = null;
        }

        RtsUnitSourceManager.instance.Refresh();
        scenario.currentCommonUI.ShowBottomUIButtons();
    }

    public void UpdateDisplay()
    {
        Cleanup();

        if(hasUpgrades)
        {
            DisplayUpgradeInfo();
        }
        else
        {
            DisplayStandardInfo();
        }

        Rendering.RefreshPanels(scenario.currentCommonUI.transform);
    }

    void DisplayStandardInfo()
    {
        unitLabel.text = unit.sourceResource.resourceName;
    }

    void DisplayUpgradeInfo()
    {
        unitLabel.text = unit.sourceResource.resourceName;
        if(unit.isUpgrading)
        {
            generatorProgressDisplay.resourceGenerator = unit.upgradeComponent.generator;
            // The progress text describes the level being reached, one above the current one; with
            // current level 2 it shows the message for level 3.
            var nextUpgradeLevel = unit.upgradeComponent.GetCurrentUpgradeLevel(unit.upgradeComponent.unitUpgrade.upgradeType) + 1;
            generatorProgressDisplay.sliderLabel.text = unit.upgradeComponent.unitUpgrade.GetWhileUpgradingMessageForLevel(nextUpgradeLevel);
            generatorProgressDisplay.Initialize();
            Rendering.Show(generatorProgressDisplay.transform);
        }
        else
        {
            CreateUpgradeDisplays();
        }
    }

    bool hasUpgrades
    {
        get
        {
            if(unit == null)
            {
                return false;
            }
            return unit.unitProperties.upgrades != null && unit.unitProperties.upgrades.Length > 0;
        }
    }

    void CreateUpgradeDisplays()
    {
        if(!hasUpgrades)
        {
            return;
        }

        var index = 0;
        foreach(var upgrade in unit.unitProperties.upgrades)
        {
            var newDisplay = Prefab.AddChild<UpgradeDisplay>(_upgradeDisplayPrefab, displayGrid.transform);
            // Prefixes each child's name with its position in the upgrades array, such as 0- and
            // 1-.
            newDisplay.name = index++ + "-" + newDisplay.name;
            newDisplay.upgradeDisplayManager = this;
            newDisplay.unitUpgrade = upgrade;
            newDisplay.Initialize();
        }

        displayGrid.Reposition();
    }

    public RtsUnit unit
    {
        get
        {
            return scenario.selectedUnit;
        }
    }

    public void Cleanup()
    {
        if(unit != null)
        {
            RtsUnitSourceManager.instance.Hide();
            scenario.currentCommonUI.HideBottomUIButtons();
        }

        generatorProgressDisplay.DeInitialize();
        Rendering.Hide(generatorProgressDisplay.transform);

        var upgradeDisplays = displayGrid.GetComponentsInChildren<UpgradeDisplay>();
        foreach(var upgradeDisplay in upgradeDisplays)
        {
            // Destroyed immediately rather than at frame end, so the following
            // CreateUpgradeDisplays and grid Reposition do not still find the old children.
            DestroyImmediate(upgradeDisplay.gameObject);
        }
    }
}
