using System.Collections;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

// 한 줄 JSON <-> Dictionary 변환 (System.Text.Json 사용)
// Read : 정수 -> int, 그 외 숫자 -> float, 정수 배열 -> int[], 문자열 배열 -> string[], 문자열 -> string, 객체 -> Dictionary
// Write : string, string[], ArrayList, int, int[], float, bool, Dictionary 를 한 줄 JSON 으로 기록
public static class Json
{
	static readonly JsonWriterOptions writerOptions = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public static Dictionary<string, object> Read(string json)
	{
		using (JsonDocument doc = JsonDocument.Parse(json))
		{
			return ReadObject(doc.RootElement);
		}
	}

	public static string Write(Dictionary<string, object> dic)
	{
		using (var stream = new System.IO.MemoryStream())
		{
			using (var writer = new Utf8JsonWriter(stream, writerOptions))
			{
				WriteValue(writer, dic);
			}
			return System.Text.Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	static Dictionary<string, object> ReadObject(JsonElement element)
	{
		var dic = new Dictionary<string, object>();
		foreach (JsonProperty property in element.EnumerateObject())
		{
			dic[property.Name] = ReadValue(property.Value);
		}
		return dic;
	}

	static object ReadValue(JsonElement element)
	{
		switch (element.ValueKind)
		{
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			int intValue;
			if (element.TryGetInt32(out intValue))
			{
				return intValue;
			}
			return element.GetSingle();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		case JsonValueKind.Object:
			return ReadObject(element);
		case JsonValueKind.Array:
			return ReadArray(element);
		default:
			return null;
		}
	}

	// 같은 종류의 배열은 int[] / string[] 로, 섞인 배열은 object[] 로 돌려줌
	static object ReadArray(JsonElement element)
	{
		var values = new List<object>();
		bool allInt = true;
		bool allString = true;
		foreach (JsonElement item in element.EnumerateArray())
		{
			object value = ReadValue(item);
			allInt &= value is int;
			allString &= value is string;
			values.Add(value);
		}

		if (allInt)
		{
			return values.ConvertAll(v => (int)v).ToArray();
		}
		if (allString)
		{
			return values.ConvertAll(v => (string)v).ToArray();
		}
		return values.ToArray();
	}

	static void WriteValue(Utf8JsonWriter writer, object value)
	{
		if (value == null)
		{
			writer.WriteNullValue();
		}
		else if (value is string)
		{
			writer.WriteStringValue((string)value);
		}
		else if (value is bool)
		{
			writer.WriteBooleanValue((bool)value);
		}
		else if (value is int)
		{
			writer.WriteNumberValue((int)value);
		}
		else if (value is float)
		{
			writer.WriteNumberValue((float)value);
		}
		else if (value is IDictionary<string, object>)
		{
			writer.WriteStartObject();
			foreach (KeyValuePair<string, object> pair in (IDictionary<string, object>)value)
			{
				writer.WritePropertyName(pair.Key);
				WriteValue(writer, pair.Value);
			}
			writer.WriteEndObject();
		}
		else if (value is IEnumerable)
		{
			writer.WriteStartArray();
			foreach (object item in (IEnumerable)value)
			{
				WriteValue(writer, item);
			}
			writer.WriteEndArray();
		}
		else
		{
			writer.WriteStringValue(value.ToString());
		}
	}
}
