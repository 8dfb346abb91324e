/*
 * Serializable pair of a NavigationAI reference and a movePoint Transform.
 */
using UnityEngine;
using System;

[Serializable]
public class TheBoxAIPoints {

	public NavigationAI nai;
	public Transform movePoint;
}
