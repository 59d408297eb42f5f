/*
 * Draws editor gizmo outlines of three aspect-ratio frames sized to the main camera's orthographic
 * view. Each draw recomputes the rects from the current orthographic size and direction. It then
 * outlines each frame that is not hidden, in the style cameraMode picks, plus optional darker
 * boxes at 0.618 scale. With startDestroy set, the component removes itself when play starts.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("My_Self_Script/2D Camera")]
public class DeviceFrameCamera : MonoBehaviour
{
    /// <summary>
    /// Recomputed on every gizmo draw and not saved with the scene; only width and height are used.
    /// </summary>
    [NonSerialized]
    public Rect iPadbounds;
    [NonSerialized]
    public Rect iPhonebounds;
    [NonSerialized]
    public Rect iPhone5bounds;
    public Color sideColor;
    public CameraMode cameraMode = CameraMode.Old;
    public Direction direction = Direction.HORIZONTAL;
    public bool hideIpad;
    public bool hideIphone;
    public bool hideIphone5;
    public bool showIpad618;
    public bool showIphone618;
    public bool startDestroy;

    public DeviceFrameCamera()
    {
        sideColor = new Color(0.6f, 0.8f, 0.9f, 1);
        cameraMode = CameraMode.Old;
        direction = Direction.HORIZONTAL;
        startDestroy = true;
    }

    public virtual void Start()
    {
        if (startDestroy)
            Destroy(this);
    }

    public virtual void OnDrawGizmos()
    {
        // Gizmos use this object's local space, so the frames follow its position, rotation and
        // scale.
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = sideColor;
        // Full vertical extent of the orthographic view, e.g. size 5 gives height 10.
        iPadbounds.height = Camera.main.orthographicSize * 2;
        iPhonebounds.height = Camera.main.orthographicSize * 2;
        iPhone5bounds.height = Camera.main.orthographicSize * 2;
        switch (direction)
        {
            case Direction.HORIZONTAL:
                // Landscape widths: height 10 gives 13.33, 15 and 17.78 for ratios 4:3, 3:2 and
                // 16:9.
                iPadbounds.width = (iPadbounds.height / 3) * 4;
                iPhonebounds.width = (iPhonebounds.height / 2) * 3;
                iPhone5bounds.width = (iPhone5bounds.height / 9) * 16;
                break;
            case Direction.VERTICAL:
                // Portrait uses the inverse ratios: height 10 gives widths 7.5, 6.67 and 5.625.
                iPadbounds.width = (iPadbounds.height / 4) * 3;
                iPhonebounds.width = (iPhonebounds.height / 3) * 2;
                iPhone5bounds.width = (iPhone5bounds.height / 16) * 9;
                break;
        }
        if (!hideIphone5)
        {
            switch (cameraMode)
            {
                case CameraMode.Old:
                    // Old mode draws a flat, zero-depth rectangle at the local origin.
                    Gizmos.DrawWireCube(Vector3.zero, new Vector3(iPhone5bounds.width, iPhone5bounds.height, 0));
                    break;
                case CameraMode.New:
                    // New mode centres the box at half the far distance with depth far, so it
                    // spans local z from 0 to far.
                    Gizmos.DrawWireCube(new Vector3(0, 0, Camera.main.far * 0.5f), new Vector3(iPhone5bounds.width, iPhone5bounds.height, Camera.main.far));
                    break;
            }

        }
        if (!hideIphone)
        {
            switch (cameraMode)
            {
                case CameraMode.Old:
                    Gizmos.DrawWireCube(Vector3.zero, new Vector3(iPhonebounds.width, iPhonebounds.height, 0));
                    break;
                case CameraMode.New:
                    Gizmos.DrawWireCube(new Vector3(0, 0, Camera.main.far * 0.5f), new Vector3(iPhonebounds.width, iPhonebounds.height, Camera.main.far));
                    break;
            }

        }
        if (!hideIpad)
        {
            switch (cameraMode)
            {
                case CameraMode.Old:
                    Gizmos.DrawWireCube(Vector3.zero, new Vector3(iPadbounds.width, iPadbounds.height, 0));
                    break;
                case CameraMode.New:
                    Gizmos.DrawWireCube(new Vector3(0, 0, Camera.main.far * 0.5f), new Vector3(iPadbounds.width, iPadbounds.height, Camera.main.far));
                    break;
            }
        }
        if (showIphone618)
        {
            // Multiplying by 0.6 scales alpha too, and these inner boxes always use the
            // depth-spanning style whatever cameraMode is.
            Gizmos.color = sideColor * 0.6f;
            Gizmos.DrawWireCube(new Vector3(0, 0, Camera.main.far * 0.5f), new Vector3(iPhonebounds.width * 0.618f, iPhonebounds.height * 0.618f, Camera.main.far));
        }
        if (showIpad618)
        {
            Gizmos.color = sideColor * 0.6f;
            Gizmos.DrawWireCube(new Vector3(0, 0, Camera.main.far * 0.5f), new Vector3(iPadbounds.width * 0.618f, iPadbounds.height * 0.618f, Camera.main.far));
        }
    }
}
