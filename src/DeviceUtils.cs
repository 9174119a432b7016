/*
 * Logs and returns the platform-supplied unique identifier of the current device.
 */
using UnityEngine;

public static class DeviceUtils
{
    public static string GetDeviceUniqueID()
    {
        Debug.Log("### DEVICE ID: " + SystemInfo.deviceUniqueIdentifier);
        return SystemInfo.deviceUniqueIdentifier;
    }

}
