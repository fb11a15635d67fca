using System;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Authentication
{
    /// <summary>
    /// The user and password of the payments platform (DePagar) and the token it gave, with its expiry; an expiry in the past makes the client sign in again before the next call.
    /// </summary>
    public class Credentials
    {
        public static Credentials Criar()
        {
            return new Credentials();
        }

        public string Username { get; set; }

        public string Password { get; set; }

        public string Token { get; set; }

        public string AccessToken { get; set; }

        public DateTime ExpirationTime { get; set; }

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

        public Credentials ComToken(string valor)
        {
            Token = valor;
            return this;
        }

        public Credentials ComAcessToken(string valor)
        {
            AccessToken = valor;
            return this;
        }

        public Credentials ComExpirationTime(DateTime valor)
        {
            ExpirationTime = valor;
            return this;
        }

        public Credentials()
        {
        }
        public Credentials(string username, string password, DateTime expirationTime)
        {
            Username = username;
            Password = password;
            ExpirationTime = expirationTime;
        }
    }
}
