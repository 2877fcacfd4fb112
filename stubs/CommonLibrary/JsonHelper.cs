// Stand-in for the maker's common library: JSON through Newtonsoft.Json.
using System;
using Newtonsoft.Json;

namespace CZStudio.CommonLibrary.GeneralLibrary.Serializer
{
    public class JsonHelper
    {
        private static readonly JsonSerializerSettings NotNull = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };

        public static string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static string SerializeNotNull(object obj)
        {
            return JsonConvert.SerializeObject(obj, NotNull);
        }

        /// <summary>Text that is not JSON of that type gives null.</summary>
        public static object DeSerialize(string text, Type type)
        {
            return DeSerialize(text, type, null);
        }

        public static object DeSerializeNotNull(string text, Type type)
        {
            return DeSerialize(text, type, NotNull);
        }

        private static object DeSerialize(string text, Type type, JsonSerializerSettings settings)
        {
            try
            {
                return JsonConvert.DeserializeObject(text, type, settings);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
