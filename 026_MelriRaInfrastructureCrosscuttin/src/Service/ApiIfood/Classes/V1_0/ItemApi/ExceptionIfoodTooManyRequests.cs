using System;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Exceptions;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// The API refused the request for volume (429); RetryAfter is the wait it asked for, if any.
    /// </summary>
    public class ExceptionIfoodTooManyRequests : ApiException
    {
        public ExceptionIfoodTooManyRequests(string conteudo, TimeSpan? retryAfter) : base((System.Net.HttpStatusCode)429, conteudo)
        {
            RetryAfter = retryAfter;
        }

        public TimeSpan? RetryAfter { get; }
    }
}
