// Stand-in for Nancy.Extensions (the Nancy package is served by no registry): a redirect where "~"
// stands for the application's base path.
using Nancy.Responses;

namespace Nancy.Extensions
{
    public static class ContextExtensions
    {
        public static Response GetRedirect(this NancyContext context, string path)
        {
            return new RedirectResponse(path.StartsWith("~") ? context.Request.Url.BasePath + path.Substring(1) : path);
        }
    }
}
