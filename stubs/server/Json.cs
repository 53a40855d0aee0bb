// JSON for the server stand-in: request parameters read into plain values (Dictionary<string,
// object>, List<object>, long, double, string, bool, null), replies written from such values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Telrorex.ServerStandIn
{
	public static class Json
	{
		private static readonly JsonSerializerOptions s_write = new JsonSerializerOptions
		{
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		};

		/// <summary>Options for the typed files (data/*.json, accounts.json): snake_case names, fields.</summary>
		public static readonly JsonSerializerOptions Files = new JsonSerializerOptions
		{
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
			IncludeFields = true,
			ReadCommentHandling = JsonCommentHandling.Skip,
			WriteIndented = true,
		};

		public static object Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
			{
				return Plain(doc.RootElement);
			}
		}

		public static string Write(object value)
		{
			return JsonSerializer.Serialize(value, s_write);
		}

		private static object Plain(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
					{
						d[p.Name] = Plain(p.Value);
					}
					return d;
				case JsonValueKind.Array:
					List<object> l = new List<object>();
					foreach (JsonElement i in e.EnumerateArray())
					{
						l.Add(Plain(i));
					}
					return l;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long n;
					return e.TryGetInt64(out n) ? (object)n : e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}

	/// <summary>The parameters of one request; a missing or unreadable value is a bad request.</summary>
	public class Params
	{
		private readonly Dictionary<string, object> m_values;

		public Params(Dictionary<string, object> values)
		{
			m_values = values;
		}

		public bool Has(string key)
		{
			return m_values.ContainsKey(key) && m_values[key] != null;
		}

		public long Long(string key)
		{
			object v;
			if (!m_values.TryGetValue(key, out v) || v == null)
			{
				throw new ApiError(ResCode.BAD_PARAM, "missing parameter " + key);
			}
			try
			{
				return (v is string) ? long.Parse((string)v, CultureInfo.InvariantCulture) : Convert.ToInt64(v, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				throw new ApiError(ResCode.BAD_PARAM, "parameter " + key + " is not a number");
			}
		}

		public int Int(string key)
		{
			long v = Long(key);
			if (v < int.MinValue || v > int.MaxValue)
			{
				throw new ApiError(ResCode.BAD_PARAM, "parameter " + key + " is out of range");
			}
			return (int)v;
		}

		public int Int(string key, int def)
		{
			return Has(key) ? Int(key) : def;
		}

		public string Str(string key)
		{
			object v;
			if (!m_values.TryGetValue(key, out v) || v == null)
			{
				throw new ApiError(ResCode.BAD_PARAM, "missing parameter " + key);
			}
			return Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		public string Str(string key, string def)
		{
			return Has(key) ? Str(key) : def;
		}

		public List<long> Longs(string key)
		{
			List<long> result = new List<long>();
			if (!Has(key))
			{
				return result;
			}
			List<object> list = m_values[key] as List<object>;
			if (list == null)
			{
				throw new ApiError(ResCode.BAD_PARAM, "parameter " + key + " is not a list");
			}
			foreach (object v in list)
			{
				result.Add(Convert.ToInt64(v, CultureInfo.InvariantCulture));
			}
			return result;
		}

		public List<int> Ints(string key)
		{
			return Longs(key).ConvertAll(v => (int)v);
		}
	}
}
