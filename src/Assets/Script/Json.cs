using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

// 한 줄 JSON <-> Dictionary 변환 (System.Text.Json 사용)
// Read : 정수 -> int, 그 외 숫자 -> float, 정수 배열 -> int[], 문자열 배열 -> string[], 문자열 -> string, 객체 -> Dictionary
// Write : System.Text.Json 으로 한 줄 JSON 기록
public static class Json
{
	static readonly JsonSerializerOptions writeOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public static Dictionary<string, object> Read(string json)
	{
		using (JsonDocument doc = JsonDocument.Parse(json))
		{
			return ReadObject(doc.RootElement);
		}
	}

	public static string Write(Dictionary<string, object> dic)
	{
		return JsonSerializer.Serialize(dic, writeOptions);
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
}
