// Replacement for the MiniJSON library (an outside library not served as a package): only the
// member the project calls, handing on to System.Text.Json.
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>JSON text of dictionaries, lists and plain values.</summary>
		public static string Serialize(object obj)
		{
			return JsonSerializer.Serialize(obj);
		}
	}
}
