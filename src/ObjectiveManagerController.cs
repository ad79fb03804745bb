/*
 * Builds one UI Text from three lists: objectives, hints and control tips. The Add methods append
 * to a list and set updateText, and Update rebuilds the string while that flag is set. Update also
 * sets the flag when the pause canvas alpha changes between zero and non-zero, because control
 * tips are shown only while that canvas is visible. The Hints and Controls sections are left out
 * when their lists are empty.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveManagerController : MonoBehaviour
{
    public ArrayList objectives { get; } = new ArrayList();
    public ArrayList hints { get; } = new ArrayList();
    public ArrayList controls { get;} = new ArrayList();
    public Text ObjectiveText;
    public CanvasGroup PauseCanvas;
    private bool ShowControls;
    private bool updateText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        // ShowControls follows pause-canvas visibility. When ShowPauseMenu sets the alpha to 1,
        // the tips appear on the next frame.
        if(ShowControls == false && PauseCanvas.alpha > 0)
        {
            ShowControls = true;
            updateText = true;
        } else if (ShowControls == true && PauseCanvas.alpha == 0)
        {
            ShowControls = false;
            updateText = true;
        }
        
        if (updateText)
        {
            updateText = true;
            // Each entry becomes a line starting "\n  * ", so one objective gives "Objectives:\n
            // * Find an exit!".
            string objText = "Objectives:";
            foreach(string s in objectives)
            {
                objText = objText + "\n  * " + s;
            }
            string hintText = "";
            if(hints.Count > 0)
            {
                hintText = "\nHints: ";
                foreach(string s in hints)
                {
                    hintText = hintText + "\n  * " + s;
                }
                
            }
            string controlsText = "";
            if(controls.Count > 0 && ShowControls)
            {
                controlsText = "\nControls: ";
                foreach(string s in controls)
                {
                    controlsText = controlsText + "\n  * " + s;
                }
            }
            ObjectiveText.text = objText + hintText + controlsText;
        }

    }

    public void AddObjective(string obj)
    {
        objectives.Add(obj);
        updateText = true;
    }
    public void AddHint(string hint)
    {
        hints.Add(hint);
        updateText = true;
    }

    public void AddControl(string control)
    {
        controls.Add(control);
        updateText = true;
    }

    public void ClearObjectives()

    {
        objectives.Clear();
    }

    public void ClearHints() {
        hints.Clear();
    }

    public void ClearControls()
    {
        controls.Clear();
    }
}
