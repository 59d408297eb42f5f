/*
 * Orientation DeviceFrameCamera uses to pick landscape or portrait width ratios.
 */
using System;
using UnityScript.Lang;

[Serializable]
public enum Direction
{
    HORIZONTAL = 0,
    VERTICAL = 1,
}
