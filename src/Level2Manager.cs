/*
 * Level two's manager. It has the same control-tip and hint handling as level one, plus progress
 * text for two phases. IncrementPhaseTwoButtonCount and IncrementPhaseThreeCoinCount each replace
 * the objectives or hints with the current count. Both counters start at -1, so the first call of
 * each shows 0 of the target.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Users;

public class Level2Manager : LevelManager
{
    private string controlScheme;
    private string lastControlScheme;
    private ArrayList controllerButtons;
    private ArrayList keyboardButtons;
    private ArrayList Controls;
    private ArrayList additionalHints;
    /// <summary>
    /// Set to -1 in the constructor, so the first increment shows "0/N".
    /// </summary>
    private int phase2ButtonsPressed;
    private int phase3CoinsCollected;
    /// <summary>
    /// Set in the inspector. Once the pressed count reaches it, the objective list is left empty.
    /// </summary>
    public int NumPhase2Buttons;
    public int NumPhase3Coins;
    void Awake()
    {
        PlayerInput input = FindObjectOfType<PlayerInput>();
        controlScheme = input.currentControlScheme;
        ObjectiveManager.AddObjective("Find an exit!");
        InputUser.onChange += onInputDeviceChange;
        // The tips follow the scheme in use; a later scheme change swaps them.
        Controls = "Gamepad".Equals(controlScheme) ? controllerButtons : keyboardButtons;
        UpdateHints();
    }

    void OnDestroy()
    {
        InputUser.onChange -= onInputDeviceChange;
    }

    void onInputDeviceChange(InputUser user, InputUserChange change, InputDevice device)
    {
        // Acts only when a scheme is known and its name differs from the stored one. Any name
        // other than "Gamepad" shows keyboard tips.
        if (user.controlScheme != null && !user.controlScheme.Value.name.Equals(controlScheme))
        {
            controlScheme = user.controlScheme.Value.name;
            if (controlScheme.Equals("Gamepad"))
            {
                Controls = controllerButtons;
            }
            else
            {
                Controls = keyboardButtons;
            }
            UpdateHints();
        }
    }

    void UpdateHints()
    {
        ObjectiveManager.ClearHints();
        ObjectiveManager.ClearControls();
        foreach (string Control in Controls)
        {
            ObjectiveManager.AddControl(Control);
        }
        foreach (string Hint in additionalHints)
        {
            ObjectiveManager.AddHint(Hint);
        }
    }
    public override void AddHint(string hint)
    {
        additionalHints.Add(hint);
        UpdateHints();
    }

    public override void AddOBjective(string objective)
    {
        ObjectiveManager.AddObjective(objective);
    }

    /// <summary>
    /// Example with NumPhase2Buttons = 3: the first three calls show 0/3, 1/3 and 2/3. The fourth
    /// call reaches 3 and only clears the objectives.
    /// </summary>
    public void IncrementPhaseTwoButtonCount()
    {
        phase2ButtonsPressed++;
        ObjectiveManager.ClearObjectives();
        if(phase2ButtonsPressed < NumPhase2Buttons)
        {
            ObjectiveManager.AddObjective("Press the unlock buttons");
            ObjectiveManager.AddObjective("Buttons pressed: " + phase2ButtonsPressed + "/" + NumPhase2Buttons);
            
        }
    }
    /// <summary>
    /// "Escape!" and the black-hole hint are always shown, and coin progress only while below
    /// NumPhase3Coins. These hints are not stored in additionalHints, so the next UpdateHints after
    /// a scheme switch clears them.
    /// </summary>
    public void IncrementPhaseThreeCoinCount()
    {
        phase3CoinsCollected++;
        ObjectiveManager.ClearObjectives();
        ObjectiveManager.AddObjective("Escape!");
        ObjectiveManager.ClearHints();
        ObjectiveManager.AddHint("Look for the black hole");
        if (phase3CoinsCollected < NumPhase3Coins)
        {
            ObjectiveManager.AddHint("Collect coins to grow the black hole");
            ObjectiveManager.AddHint("Coins collected: " + phase3CoinsCollected + "/" + NumPhase3Coins);
        }
    }
    /// <summary>
    /// The constructor runs before Awake, which reads these lists.
    /// </summary>
    public Level2Manager()
    {
        ArrayList controllerButtons = new ArrayList();
        controllerButtons.Add("Walking - Left Stick");
        controllerButtons.Add("Looking - Right Stick");
        controllerButtons.Add("Rotation - Shoulder Buttons");
        controllerButtons.Add("Attack - Right Trigger");
        this.controllerButtons = controllerButtons;

        ArrayList keyboardButtons = new ArrayList();
        keyboardButtons.Add("Walking - WASD");
        keyboardButtons.Add("Looking - Mouse");
        keyboardButtons.Add("Rotation - Q/E");
        keyboardButtons.Add("Attack - Left Click");
        this.keyboardButtons = keyboardButtons;
        additionalHints = new ArrayList();
        phase2ButtonsPressed = -1;
        phase3CoinsCollected = -1;
    }
}
