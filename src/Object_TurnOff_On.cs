/*
 * An AfterDelay subclass whose overrides and TurnOff all have empty bodies.
 */
using UnityEngine;

class Object_TurnOff_On : AfterDelay
{
	protected override void Start()
	{
	}

	protected override void execute()
	{
	}

	public void TurnOff()
	{
	}

}
