using RestSharp;
using RestSharp.Deserializers;
using ServiceStack.Text;

/// <summary>
/// This plugs ServiceStack.Text into RestSharp as the JSON deserializer.
/// </summary>
class ServiceStackDeserializer : IDeserializer
{
    /// <summary>
    /// Serializer to instantiate and configure 
    /// ServiceStack's JsonSerializer
    /// </summary>
    static ServiceStackDeserializer()
    {
        // This runs once before the type is first used. It sets a global ServiceStack option, so
        // every ServiceStack deserialization in the process reads dates as UTC.
        JsConfig.AlwaysUseUtc = true;
    }

    /// <summary>
    /// Unused for JSON Serialization
    /// </summary>    
    public string RootElement { get; set; }

    /// <summary>
    /// Unused for JSON Serialization
    /// </summary>
    public string Namespace { get; set; }

    /// <summary>
    /// Unused for JSON Serialization
    /// </summary>
    public string DateFormat { get; set; }

    /// <summary>
    /// Deserialize the web service response
    /// </summary>
    /// <param name="response">IRestResponse</param>
    /// <typeparam name="T">Target Type</typeparam>
    /// <returns>Deserialized object</returns>
    public T Deserialize<T>(IRestResponse response)
    {
        // The raw body is parsed. RootElement, Namespace and DateFormat play no part in it.
        return JsonSerializer.DeserializeFromString<T>(response.Content);
    }
}
