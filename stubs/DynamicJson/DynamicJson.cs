// Stand-in for the Codeplex.Data.DynamicJson library, which no package registry serves: only what
// LivetubeCommentReader calls (Parse, reading a member by name, Deserialize<T>). The JSON work is
// done by the framework's JavaScriptSerializer.
using System.Collections.Generic;
using System.Dynamic;
using System.Web.Script.Serialization;

namespace Codeplex.Data
{
    public class DynamicJson : DynamicObject
    {
        static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer();
        readonly object value;

        DynamicJson(object value)
        {
            this.value = value;
        }

        /// <summary>
        /// Parses a JSON text; its members are read by name and each gives a DynamicJson.
        /// </summary>
        public static dynamic Parse(string json)
        {
            return new DynamicJson(Serializer.DeserializeObject(json));
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            var members = value as IDictionary<string, object>;
            object member;
            if (members == null || !members.TryGetValue(binder.Name, out member))
            {
                result = null;
                return false;
            }
            result = new DynamicJson(member);
            return true;
        }

        /// <summary>
        /// Converts this JSON value to T (through its text: Mono's ConvertToType cannot make a list
        /// from the object[] that DeserializeObject gives for an array).
        /// </summary>
        public T Deserialize<T>()
        {
            return Serializer.Deserialize<T>(Serializer.Serialize(value));
        }
    }
}
