// Stand-in for the slot-game asset the menu is built on (namespace BE), written from the menu's
// calls: the gold counter shown on the menu's texts and saved in PlayerPrefs, and the slot game's
// marker positions.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// A number shown on every Text given to AddUIText.
	/// </summary>
	public class BENumber
	{
		internal long value;
		readonly List<Text> texts = new List<Text>();

		public void AddUIText(Text text)
		{
			if (!texts.Contains(text))
			{
				texts.Add(text);
			}
			text.text = value.ToString("#,##0", CultureInfo.InvariantCulture);
		}

		public void ChangeTo(long value)
		{
			this.value = value;
			foreach (Text text in texts)
			{
				AddUIText(text);
			}
		}
	}

	public static class BESetting
	{
		public static BENumber Gold = Load();

		internal static BENumber Load()
		{
			return new BENumber { value = long.Parse(PlayerPrefs.GetString("Gold", "0")) };
		}

		public static void Save()
		{
			PlayerPrefs.SetString("Gold", Gold.value.ToString());
		}
	}

	public class SlotGame : MonoBehaviour
	{
		public static SlotGame instance;
		public float LeftMarkerXPos;
		public float RightMarkerXPos;

		void Awake()
		{
			instance = this;
		}
	}
}
