using UnityEngine;

/// <summary>
/// It declares no fields or methods of its own.
/// </summary>
public class NcDisableDelayActive : MonoBehaviour
{
}
