// Stand-in for MiniJSON's MiniJSON.Json (the MiniJSON library): Deserialize and Serialize handed on to
// System.Text.Json. Objects come back as Dictionary<string, object>, arrays as List<object>, whole
// numbers as long, other numbers as double, and strings, bools and null as they are.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		// Text that is not JSON gives null, as MiniJSON does.
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			using (var stream = new MemoryStream())
			{
				using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					Write(writer, obj);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				var dictionary = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					dictionary[property.Name] = ToObject(property.Value);
				}
				return dictionary;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(ToObject(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long whole;
				string raw = element.GetRawText();
				// Numbers such as 1e5 or ones too large for long come back as double here, while
				// MiniJSON tries them as long and gives 0 when that fails.
				if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && element.TryGetInt64(out whole))
				{
					return whole;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}

		private static void Write(Utf8JsonWriter writer, object value)
		{
			switch (value)
			{
			case null:
				writer.WriteNullValue();
				break;
			case string text:
				writer.WriteStringValue(text);
				break;
			case bool flag:
				writer.WriteBooleanValue(flag);
				break;
			case char letter:
				writer.WriteStringValue(letter.ToString());
				break;
			case float single:
				writer.WriteNumberValue(single);
				break;
			case double number:
				writer.WriteNumberValue(number);
				break;
			case decimal money:
				writer.WriteNumberValue(money);
				break;
			case ulong big:
				writer.WriteNumberValue(big);
				break;
			case sbyte or byte or short or ushort or int or uint or long:
				writer.WriteNumberValue(Convert.ToInt64(value));
				break;
			case IDictionary dictionary:
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in dictionary)
				{
					writer.WritePropertyName(entry.Key.ToString());
					Write(writer, entry.Value);
				}
				writer.WriteEndObject();
				break;
			case IEnumerable items:
				writer.WriteStartArray();
				foreach (object item in items)
				{
					Write(writer, item);
				}
				writer.WriteEndArray();
				break;
			default:
				// Any other value is written as its text, as MiniJSON does.
				writer.WriteStringValue(value.ToString());
				break;
			}
		}
	}
}
