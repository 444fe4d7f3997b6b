/*
 * Converts a rect given in design units to screen pixels, using the scale for the current
 * resolution setting, and defines plain data holders for web links and ads.
 */
using System;
using UnityEngine;

[Serializable]
public class UIComponent
{
    public Rect rect;
    public float fScaleX;
    public float fScaleY;

    public UIComponent(Rect newRect)
    {
        rect = newRect;

        if (DPGame.GetCurrentResolution() == ResolutionsEnum.e1024x768)
        {
            fScaleX = (float)Screen.width / 1024f;
            fScaleY = (float)Screen.height / 768f;
        }
        else if (DPGame.GetCurrentResolution() == ResolutionsEnum.e960x640)
        {
            fScaleX = (float)Screen.width / 960f;
            fScaleY = (float)Screen.height / 640f;
            // Doubling means rects for this setting are still given in 480x320 units, so a 960x640
            // screen gives a scale of 2 and an x of 100 becomes 200.
            fScaleX = fScaleX * 2;
            fScaleY = fScaleY * 2;
        }
        else
        {
            // Any other resolution setting is treated as a 480x320 design space.
            fScaleX = (float)Screen.width / 480f;
            fScaleY = (float)Screen.height / 320f;
        }

        // Position and size are both scaled, so the rect keeps its place and proportions on
        // screen.
        rect.x = rect.x * fScaleX;
        rect.y = rect.y * fScaleY;
        rect.width = rect.width * fScaleX;
        rect.height = rect.height * fScaleY;
    }
}

[Serializable]
public class WebLinkData
{
    public Rect rect;
    public string address;
}

[Serializable]
public class AdData
{
    public UnityScript.Lang.Array webLinkDataArray;
    public string textureName;

    public AdData()
    {
        webLinkDataArray = new UnityScript.Lang.Array();
    }
}
