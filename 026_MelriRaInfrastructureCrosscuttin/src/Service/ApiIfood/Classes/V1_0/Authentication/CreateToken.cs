/*
 * Builds the token request. A caller starts with Criar and chains the Com setters for the grant
 * type, the client and the grant's own values. The fields then go out as form pairs from
 * ObterCamposFormulario, and Endpoint gives the path. One class serves both grants because the
 * code, verifier and refresh token are added only when set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication
{
    /// <summary>
    /// Asks for an access token, by authorization code (grant authorization_code, after the merchant authorized the user code) or by refresh token (grant refresh_token). Sent as a form.
    /// </summary>
    public class CreateToken : RequisicaoIfood
    {
        public static CreateToken Criar()
        {
            return new CreateToken();
        }

        /// <summary>
        /// JsonIgnore keeps the path out of the serialized body, and the version segment comes from
        /// GetVersao.
        /// </summary>
        [JsonIgnore]
        public override string Endpoint => $"authentication/{GetVersao()}/oauth/token";

        public string grantType { get; set; }

        public string clientId { get; set; }

        public string clientSecret { get; set; }

        public string authorizationCode { get; set; }

        public string authorizationCodeVerifier { get; set; }

        public string refreshToken { get; set; }

        /// <summary>
        /// Each Com setter returns the same instance, so calls chain after Criar.
        /// </summary>
        public CreateToken ComGrantType(string valor)
        {
            grantType = valor;
            return this;
        }

        public CreateToken ComClientId(string valor)
        {
            clientId = valor;
            return this;
        }

        public CreateToken ComClientSecret(string valor)
        {
            clientSecret = valor;
            return this;
        }

        public CreateToken ComAuthorizationCode(string valor)
        {
            authorizationCode = valor;
            return this;
        }

        public CreateToken ComAuthorizationCodeVerifier(string valor)
        {
            authorizationCodeVerifier = valor;
            return this;
        }

        public CreateToken ComRefreshToken(string valor)
        {
            refreshToken = valor;
            return this;
        }

        public override IDictionary<string, string> ObterCamposFormulario()
        {
            // grantType, clientId and clientSecret are always put in, even when null, so the map
            // never has fewer than three entries.
            var campos = new Dictionary<string, string> { ["grantType"] = grantType, ["clientId"] = clientId, ["clientSecret"] = clientSecret };
            // Optional fields are skipped only when null, so an empty string is still sent. For
            // example, an authorization_code request with a code and a verifier but no refresh
            // token gives five entries.
            if (authorizationCode != null) campos["authorizationCode"] = authorizationCode;
            if (authorizationCodeVerifier != null) campos["authorizationCodeVerifier"] = authorizationCodeVerifier;
            if (refreshToken != null) campos["refreshToken"] = refreshToken;
            return campos;
        }
    }
}
