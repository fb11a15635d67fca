// Stand-in for Nancy's NancyContext (the Nancy package is served by no registry): one request, its
// user, its ViewBag and the response given to it.
using System.Security.Claims;

namespace Nancy
{
    public class NancyContext
    {
        public NancyContext(Request request)
        {
            Request = request;
        }

        public Request Request { get; }
        public ClaimsPrincipal CurrentUser { get; set; }
        public dynamic ViewBag { get; } = new DynamicDictionary();
        public Response Response { get; set; }
    }
}
