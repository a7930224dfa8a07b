// Stand-in for the Google VR SDK (global namespace, as the SDK's own files in src/ are): head
// recentering and head pose through the main camera, and the two types the receiver interfaces name.
using UnityEngine;

public static class GvrCardboardHelpers
{
    // Recenters head tracking: the main camera's local rotation back to identity.
    public static void Recenter()
    {
        Camera cam = Camera.main;
        if (cam != null) cam.transform.localRotation = Quaternion.identity;
    }
}

public static class GvrVRHelpers
{
    public static Vector3 GetHeadPosition()
    {
        Camera cam = Camera.main;
        return cam != null ? cam.transform.position : Vector3.zero;
    }

    public static Vector3 GetHeadForward()
    {
        Camera cam = Camera.main;
        return cam != null ? cam.transform.forward : Vector3.forward;
    }
}

public abstract class GvrBaseArmModel : MonoBehaviour { }

public class GvrControllerInputDevice { }
