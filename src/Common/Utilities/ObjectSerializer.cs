namespace SelraNia.Common.Utilities {
    #region Using Directives

    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Web;

    #endregion

    /// <summary>
    /// Turns a serializable object into a string that a cookie can carry, and back.
    /// </summary>
    public static class ObjectSerializer {
        public static string SerializeObjectToString(object value) {
            using (MemoryStream stream = new MemoryStream()) {
                new BinaryFormatter().Serialize(stream, value);
                return HttpServerUtility.UrlTokenEncode(stream.ToArray());
            }
        }

        /// <exception cref="System.Runtime.Serialization.SerializationException">The text holds no serialized object.</exception>
        public static object DeserializeObjectFromString(string text) {
            byte[] bytes = HttpServerUtility.UrlTokenDecode(text ?? string.Empty);
            using (MemoryStream stream = new MemoryStream(bytes ?? new byte[0])) {
                return new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
