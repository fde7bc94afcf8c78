/*
 * Exposes a request's headers as a model-binding value source: each key the binder asks for is cut
 * to its last dotted segment and looked up as a header name.
 */
namespace System.Web.Http
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Net.Http.Headers;
    using System.Web.Http.ValueProviders;

    public class HeaderValueProvider : IValueProvider
    {
        private readonly HttpRequestHeaders _headers;

        public HeaderValueProvider(HttpRequestHeaders headers)
        {
            _headers = headers;
        }

        /// <summary>
        /// Always true, so the binder never skips a key for lack of a prefix and always reaches
        /// GetValue.
        /// </summary>
        public bool ContainsPrefix(string prefix)
        {
            return true;
        }

        public ValueProviderResult GetValue(string key)
        {
            string strippedKey = RemovePrefixes(key);

            IEnumerable<string> values;
            if (!_headers.TryGetValues(strippedKey, out values))
            {
                // A missing header returns null, which the binder treats as no value.
                return null;
            }

            // Repeated header values become one comma-joined string: values a and b give "a,b",
            // read with the invariant culture.
            return new ValueProviderResult(values, string.Join(",", values), CultureInfo.InvariantCulture);
        }

        private static string RemovePrefixes(string key)
        {
            // For key "model.Accept" the last dot is at index 5, leaving "Accept"; a key without a
            // dot is used unchanged.
            int index = key.LastIndexOf('.');
            if (index == -1)
            {
                return key;
            }

            return key.Substring(index + 1);
        }
    }
}
