/*
 * Declares a Unity component that adds no fields or behavior of its own.
 */
using UnityEngine;

public class NcDisableDelayActive : MonoBehaviour
{
}
