// Stand-in for the MiniJSON helper: the dictionary-to-JSON extension, handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class MiniJsonExtensions
	{
		public static string dictionaryToJsonMiniJSON(this Dictionary<string, object> obj)
		{
			return JsonSerializer.Serialize(obj);
		}
	}
}
