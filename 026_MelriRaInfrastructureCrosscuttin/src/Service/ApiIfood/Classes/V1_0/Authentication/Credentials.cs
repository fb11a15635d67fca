using System;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication
{
    /// <summary>
    /// The credentials the client calls the marketplace with: the access token and when it
    /// expires, the refresh token that renews it, and the code (with its verifier) the merchant
    /// authorized the application with. The snake-case and builder members are other names the
    /// callers use for the same values.
    /// </summary>
    public class Credentials
    {
        public static Credentials Criar()
        {
            return new Credentials();
        }

        public string AccessToken { get; set; }

        public string TokenType { get; set; }

        public string RefreshToken { get; set; }

        /// <summary>Seconds the access token lasts, as the token answer gave them.</summary>
        public string ExpiresIn { get; set; }

        public DateTime TokenIssued { get; set; }

        public DateTime ExpirationTime { get; set; }

        public string AuthorizationCode { get; set; }

        public string AuthorizationCodeVerifier { get; set; }

        public string ClientSecret { get; set; }

        public bool IsRestaurante { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        [JsonIgnore]
        public string access_token { get => AccessToken; set => AccessToken = value; }

        [JsonIgnore]
        public string type { get => TokenType; set => TokenType = value; }

        [JsonIgnore]
        public string refresh_token { get => RefreshToken; set => RefreshToken = value; }

        [JsonIgnore]
        public string client_secret { get => ClientSecret; set => ClientSecret = value; }

        [JsonIgnore]
        public DateTime expires_at { get => ExpirationTime; set => ExpirationTime = value; }

        /// <summary>
        /// Whether the access token is missing or past its expiry.
        /// </summary>
        [JsonIgnore]
        public bool Expirado => string.IsNullOrEmpty(AccessToken) || (ExpirationTime != default(DateTime) && ExpirationTime <= DateTime.Now);

        public Credentials ComAccessToken(string valor)
        {
            AccessToken = valor;
            return this;
        }

        public Credentials ComAcessToken(string valor)
        {
            return ComAccessToken(valor);
        }

        public Credentials ComToken(string valor)
        {
            return ComAccessToken(valor);
        }

        public Credentials ComRefreshToken(string valor)
        {
            RefreshToken = valor;
            return this;
        }

        public Credentials ComAuthorizationCode(string valor)
        {
            AuthorizationCode = valor;
            return this;
        }

        public Credentials ComAuthorizationCodeVerifier(string valor)
        {
            AuthorizationCodeVerifier = valor;
            return this;
        }

        public Credentials ComIsRestaurante(bool valor)
        {
            IsRestaurante = valor;
            return this;
        }

        public Credentials ComExpirationTime(DateTime valor)
        {
            ExpirationTime = valor;
            return this;
        }

        public Credentials ComUsername(string valor)
        {
            Username = valor;
            return this;
        }

        public Credentials ComPassword(string valor)
        {
            Password = valor;
            return this;
        }
    }
}
