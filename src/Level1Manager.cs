/*
 * Level one's manager. It lists control tips for keyboard or gamepad, plus extra hints, in the
 * ObjectiveManager, and swaps the tip list when the Input System reports a different control
 * scheme. The constructor builds both tip lists before Unity calls Awake. Awake reads the current
 * scheme, posts the objective and subscribes to InputUser.onChange. UpdateHints clears the hints
 * and control tips, appends the current control tips and then re-adds every stored hint.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Users;
public class Level1Manager : LevelManager
{

    /// <summary>
    /// Stored hints survive scheme switches because UpdateHints re-adds them after every clear.
    /// </summary>
    public override void AddHint(string hint)
    {
        additionalHints.Add(hint);
        UpdateHints();
    }

    public override void AddOBjective(string objective)
    {
        ObjectiveManager.AddObjective(objective);
    }

    private string controlScheme;
    private string lastControlScheme; 
    private ArrayList controllerButtons;
    private ArrayList keyboardButtons;
    private ArrayList Controls;
    private ArrayList additionalHints;
    
    /// <summary>
    /// The tips follow the scheme in use: controller tips for "Gamepad", else keyboard tips. They
    /// change when onChange later reports another scheme name.
    /// </summary>
    void Awake()
    {
        PlayerInput input = FindObjectOfType<PlayerInput>();
        controlScheme = input.currentControlScheme;
        ObjectiveManager.AddObjective("Find an exit!");
        InputUser.onChange += onInputDeviceChange;
        Controls = "Gamepad".Equals(controlScheme) ? controllerButtons : keyboardButtons;
        UpdateHints();
    }

    void OnDestroy()
    {
        InputUser.onChange -= onInputDeviceChange;
    }
    
    /// <summary>
    /// Runs for every InputUser change but acts only when the user's scheme name differs from the
    /// stored one. Any scheme not named "Gamepad" gets the keyboard tips.
    /// </summary>
    void onInputDeviceChange(InputUser user, InputUserChange change, InputDevice device)
    {
        if(user.controlScheme != null)
        {
            if (!user.controlScheme.Value.name.Equals(controlScheme))
            {
                controlScheme = user.controlScheme.Value.name;
                if (controlScheme.Equals("Gamepad"))
                {
                    Controls = controllerButtons;
                } else
                {
                    Controls = keyboardButtons;
                }
                UpdateHints();
            }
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
        foreach(string Hint in additionalHints)
        {
            ObjectiveManager.AddHint(Hint);
        }
    }
    /// <summary>
    /// Fields are filled here because the constructor runs before Awake, which reads Controls and
    /// additionalHints.
    /// </summary>
    public Level1Manager()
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

    }

}
