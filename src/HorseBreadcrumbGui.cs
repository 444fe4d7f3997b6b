/*
 * Serializable holder for a single GameObject reference, quad.
 */
using System;
using UnityEngine;

[Serializable]
public class HorseBreadcrumbGui
{
	public GameObject quad;
}
