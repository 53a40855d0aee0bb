// Stand-in for Facebook.MiniJSON.Json, the copy of MiniJSON that the Facebook SDK for Unity carries:
// the same parser, handed on to the MiniJSON.Json stand-in.
namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			return global::MiniJSON.Json.Deserialize(json);
		}
	}
}
