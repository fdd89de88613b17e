// Stands in for JsonFx 1.x JsonWriter: writing handed on to Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        /// <summary>Public fields and read/write properties, as JsonFx 1.x writes them; objects are
        /// compared by reference (Team.Equals does not take other types).</summary>
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new ReadWriteMembers(),
            EqualityComparer = ReferenceEqualityComparer.Instance,
            DateParseHandling = DateParseHandling.None,
        };

        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Settings);
        }

        class ReadWriteMembers : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(System.Type type, MemberSerialization memberSerialization)
            {
                var properties = base.CreateProperties(type, memberSerialization);
                foreach (var property in properties)
                    if (!property.Writable) property.Ignored = true;
                return properties;
            }
        }
    }
}
