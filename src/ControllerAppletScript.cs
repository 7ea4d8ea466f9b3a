/*
 * Unity component with an empty per-frame Update and a static applet method.
 */
using UnityEngine;

public class ControllerAppletScript : MonoBehaviour
{
    private void Update()
    {
    }

    public static bool ShowControllerSupportApplet(int nPlayerCount)
    {
        // nPlayerCount is ignored, so every call returns true.
        return true;
    }
}
