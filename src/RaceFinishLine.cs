/*
 * Defines a Unity component whose Start and Update callbacks currently do nothing.
 */
using UnityEngine;

public class RaceFinishLine : MonoBehaviour
{
	void Start ()
	{

	}

	void Update ()
	{
	
	}
}
