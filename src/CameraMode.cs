/*
 * Chooses whether DeviceFrameCamera draws flat outlines or boxes spanning the camera's depth.
 */
using System;
using UnityScript.Lang;

[Serializable]
public enum CameraMode
{
    Old = 0,
    New = 1,
}
