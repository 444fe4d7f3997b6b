/*
 * Serializable wrapper holding one GameObject reference, quad, with no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class SimulatedTrajectoryGui
{
	public GameObject quad;
}
