// Stand-in for the SimpleJSON library, which no registry serves: Parse hands the text to
// System.Text.Json and gives null when it is not JSON. The menu only asks whether it parsed.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			try
			{
				JsonNode.Parse(text);
				return new JSONNode();
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}
}
