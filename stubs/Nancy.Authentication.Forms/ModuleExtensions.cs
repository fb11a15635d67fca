// Stand-in for Nancy.Authentication.Forms' module extensions (the package is served by no
// registry): signing in sets the authentication cookie to the user's identifier and redirects to
// the request's returnUrl, else to the fallback; signing out expires the cookie and redirects.
using System;
using System.Globalization;
using Nancy.Extensions;

namespace Nancy.Authentication.Forms
{
    public static class ModuleExtensions
    {
        private const string CookieName = "_ncfa";

        public static Response LoginAndRedirect(this NancyModule module, Guid userIdentifier, DateTime? cookieExpiry = null, string fallbackRedirectUrl = "/")
        {
            var returnUrl = (string)module.Request.Query.returnUrl;
            var response = module.Context.GetRedirect(string.IsNullOrEmpty(returnUrl) ? fallbackRedirectUrl : returnUrl);
            response.Cookies.Add(Cookie(userIdentifier.ToString(), cookieExpiry));
            return response;
        }

        public static Response LogoutAndRedirect(this NancyModule module, string redirectUrl)
        {
            var response = module.Context.GetRedirect(redirectUrl);
            response.Cookies.Add(Cookie(string.Empty, new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)));
            return response;
        }

        private static string Cookie(string value, DateTime? expiry)
        {
            var cookie = $"{CookieName}={value}; path=/; HttpOnly";
            return expiry.HasValue
                ? cookie + "; expires=" + expiry.Value.ToUniversalTime().ToString("R", CultureInfo.InvariantCulture)
                : cookie;
        }
    }
}
