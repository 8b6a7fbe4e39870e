// Plain stand-in for the VR viewer device (GvrViewer): keeps the VR mode flag, logs a recenter,
// and reads the viewer's back button from the back key (Escape).
using UnityEngine;

public class GvrViewer
{
    public static readonly GvrViewer Instance = new GvrViewer();

    public bool VRModeEnabled;

    public bool BackButtonPressed { get { return Input.GetKeyDown(KeyCode.Escape); } }

    public void Recenter() { Debug.Log("VR viewer recentered, VR mode " + (VRModeEnabled ? "on" : "off")); }
}
