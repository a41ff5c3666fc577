/*
 * Passes objects straight to and from JSON through Json.NET's JsonConvert, and declares callback
 * delegates that take a bool, a string or a value of any type.
 */
using Newtonsoft.Json;

namespace AURORS_kernel
{
    public delegate void FUNC_VOID_BOOLEAN(bool value);

    public delegate void FUNC_VOID_STRING(string value);

    public delegate void FUNC_VOID_GENERIC<T>(T value);

    public static class JSON
    {
        public static string serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
