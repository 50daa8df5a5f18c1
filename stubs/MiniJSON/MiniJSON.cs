// Stand-in of the MiniJSON helper the game calls: encodes lists, tables and plain values to JSON
// text and decodes JSON text into ArrayList, Hashtable, long or double, string, bool or null, handing the
// work on to System.Text.Json.
using System.Collections;
using System.Text.Json;

public static class MiniJSON
{
    public static string jsonEncode(object json)
    {
        return JsonSerializer.Serialize(json);
    }

    /// <summary>Null when the text is not JSON.</summary>
    public static object jsonDecode(string json)
    {
        try
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return Value(document.RootElement);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object Value(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in element.EnumerateArray()) list.Add(Value(item));
                return list;
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty property in element.EnumerateObject()) table[property.Name] = Value(property.Value);
                return table;
            case JsonValueKind.Number:
                long whole;
                if (element.TryGetInt64(out whole)) return whole;
                return element.GetDouble();
            case JsonValueKind.String: return element.GetString();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
