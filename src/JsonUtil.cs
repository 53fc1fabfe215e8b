/*
 * Deserialises a JSON string into the requested type with JsonFx.
 */
using JsonFx.Json;

public static class JsonUtil
{
    public static T ToObject<T>(string json)
    {
        return JsonReader.Deserialize<T>(json);
    }
}
