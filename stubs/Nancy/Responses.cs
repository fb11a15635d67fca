// Stand-in for Nancy.Responses (the Nancy package is served by no registry): text, JSON and
// redirect responses. JSON goes through the served Newtonsoft.Json, with camel-case names.
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Nancy.Responses
{
    public class TextResponse : Response
    {
        public TextResponse(string contents, string contentType)
        {
            ContentType = contentType + "; charset=utf-8";
            var bytes = Encoding.UTF8.GetBytes(contents ?? string.Empty);
            Contents = stream => stream.Write(bytes, 0, bytes.Length);
        }
    }

    public class JsonResponse : TextResponse
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        public JsonResponse(object model) : base(JsonConvert.SerializeObject(model, Settings), "application/json")
        {
        }
    }

    public class RedirectResponse : Response
    {
        public RedirectResponse(string location)
        {
            StatusCode = HttpStatusCode.SeeOther;
            Headers["Location"] = location;
        }
    }
}
