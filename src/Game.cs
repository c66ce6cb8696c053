/*
 * Holds static values shared across the game (joystick axes, a parking trigger count and the level
 * name); its instance methods are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class Game : MonoBehaviour
{
	[NonSerialized] public static float joystickX = 0f;
	[NonSerialized] public static float joystickY = 0f;
	[NonSerialized] public static int parkingTriggerCount = 0;
	[NonSerialized] public static string level_name;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
