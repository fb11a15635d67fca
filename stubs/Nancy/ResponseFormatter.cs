// Stand-in for Nancy's IResponseFormatter (the Nancy package is served by no registry): the
// module's Response property, which builds JSON and redirect responses.
using Nancy.Responses;

namespace Nancy
{
    public interface IResponseFormatter
    {
        Response AsJson(object model);
        Response AsRedirect(string location);
    }

    internal class DefaultResponseFormatter : IResponseFormatter
    {
        public Response AsJson(object model)
        {
            return new JsonResponse(model);
        }

        public Response AsRedirect(string location)
        {
            return new RedirectResponse(location);
        }
    }
}
