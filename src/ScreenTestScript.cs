/*
 * Draws three labelled IMGUI buttons at fixed pixel rectangles on each GUI pass; clicking them
 * does nothing, and Update and Main are empty.
 */
using UnityEngine;

public class ScreenTestScript : MonoBehaviour 
{
	public ScreenTestScript ()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		
        // iPhone full res: 960x640   (screen.width x Screen.height)
        if (GUI.Button(new Rect(0, 0, 100, 20), "Upper Left"))
        {
        }

        // These coordinates are constants, not derived from Screen.width or Screen.height, so the
        // buttons don't move with resolution.
        if (GUI.Button(new Rect(380, 300, 100, 20), "Lower Right"))
        {
        }
        if (GUI.Button(new Rect(190, 150, 100, 20), "Center"))
        {
        }
		
	}
	
	public virtual void Main ()
	{
	}
}
