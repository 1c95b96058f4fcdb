// Stand-in for the SimpleJSON library, which no registry serves: Parse hands the text to
// System.Text.Json and gives null when it is not JSON.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		public readonly JsonNode value;

		public JSONNode(JsonNode value)
		{
			this.value = value;
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			try
			{
				return new JSONNode(JsonNode.Parse(text));
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}
}
