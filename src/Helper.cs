using UnityEngine;
using System;
using System.Collections;
using System.Globalization;

public static class Helper
{
	/// <summary>
	/// Groups thousands with commas, e.g. 5000 gives "5,000".
	/// </summary>
	public static string FormatCurrency(long value)
	{
		return value.ToString("#,##0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A coroutine that waits, then calls the action.
	/// </summary>
	public static IEnumerator InvokeInSeconds(float seconds, Action action)
	{
		yield return new WaitForSeconds(seconds);
		action();
	}

	/// <summary>
	/// currentValue / MaxValue, e.g. 1 of 3 gives 0.33; a zero or negative MaxValue gives 0.
	/// </summary>
	public static float GetFillAmmountValue(int MaxValue, int currentValue)
	{
		if (MaxValue > 0)
		{
			return (float)currentValue / MaxValue;
		}
		return 0;
	}

	public static Vector3 ToVec3(Vector2 value)
	{
		return new Vector3(value.x, value.y, 0);
	}
}
