// Stand-in for FullSerializer's fsSerializer (FullSerializer): (de)serializes objects to and from fsData through Newtonsoft.Json,
// picking members as FullSerializer does: public instance fields (not [NonSerialized]) and auto-properties; enums as names.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace FullSerializer
{
    public class fsSerializer
    {
        private readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new FullSerializerResolver(),
            Converters = { new StringEnumConverter() },
            DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind
        });

        public fsResult TrySerialize(Type storageType, object instance, out fsData data)
        {
            try
            {
                // storageType is used only in the error message. FullSerializer compares it with
                // the instance's runtime type and writes a $type entry when they differ, which
                // never happens here.
                data = new fsData(instance == null ? JValue.CreateNull() : JToken.FromObject(instance, serializer));
                return fsResult.Success;
            }
            catch (JsonException e)
            {
                data = null;
                return fsResult.Fail("Could not serialize " + storageType + ": " + e.Message);
            }
        }

        public fsResult TryDeserialize(fsData data, Type storageType, ref object result)
        {
            if (data == null)
            {
                return fsResult.Fail("No data to deserialize");
            }
            if (data.ParseError != null)
            {
                return fsResult.Fail("Invalid JSON: " + data.ParseError);
            }
            try
            {
                result = data.Token.ToObject(storageType, serializer);
                return fsResult.Success;
            }
            catch (Exception e) when (e is JsonException || e is ArgumentException || e is FormatException)
            {
                return fsResult.Fail("Could not deserialize " + storageType + ": " + e.Message);
            }
        }

        private sealed class FullSerializerResolver : DefaultContractResolver
        {
            public FullSerializerResolver()
            {
                IgnoreSerializableAttribute = true;
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
                // Only public fields are taken here. FullSerializer also serializes non-public
                // fields marked [SerializeField] or [fsProperty].
                foreach (FieldInfo field in objectType.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        members.Add(field);
                    }
                }
                foreach (PropertyInfo property in objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    bool isAuto = property.GetIndexParameters().Length == 0
                        && property.GetGetMethod(true) != null && property.GetSetMethod(true) != null
                        && property.DeclaringType.GetField("<" + property.Name + ">k__BackingField", flags) != null;
                    if (isAuto)
                    {
                        members.Add(property);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                FieldInfo field = member as FieldInfo;
                property.Readable = true;
                property.Writable = field == null || !field.IsInitOnly;
                return property;
            }
        }
    }
}
