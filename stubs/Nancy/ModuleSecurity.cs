// Stand-in for Nancy.Security (the Nancy package is served by no registry): a module that requires
// authentication answers 401 to a request without an authenticated user.
namespace Nancy.Security
{
    public static class ModuleSecurity
    {
        public static void RequiresAuthentication(this NancyModule module)
        {
            module.Before += context => context.CurrentUser?.Identity?.IsAuthenticated == true
                ? null
                : new Response { StatusCode = HttpStatusCode.Unauthorized };
        }
    }
}
