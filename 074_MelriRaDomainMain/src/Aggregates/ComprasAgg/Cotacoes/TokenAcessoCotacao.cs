/*
 * Represents a quotation access token with an expiry date. Gerar creates a token from 24
 * cryptographically random bytes in URL-safe Base64, and EstaExpirado compares only calendar dates
 * against the local clock.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Security.Cryptography;
using System.Text;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    public class TokenAcessoCotacao
    {
        public TokenAcessoCotacao(string valor, DateTime dataExpiracao)
        {
            AssertionConcern.AssertArgumentNotEmpty(valor, "O token de acesso do participante não foi informado.");
            this.Valor = valor;
            this.DataExpiracao = dataExpiracao;
        }

        public TokenAcessoCotacao()
        {
        }

        public virtual string Valor { get; protected set; }
        public virtual DateTime DataExpiracao { get; protected set; }
        public virtual bool EstaExpirado
        {
            // Time of day is ignored, so a token stays valid through the whole of its expiry date
            // and counts as expired from the next day on.
            get { return DateTime.Now.Date > this.DataExpiracao.Date; }
        }

        public static TokenAcessoCotacao Gerar(DateTime dataExpiracao)
        {
            return new TokenAcessoCotacao(Token(), dataExpiracao);
        }

        private static string Token()
        {
            byte[] random;
            using (var rngCsp = new RNGCryptoServiceProvider())
            {
                random = new byte[24];
                rngCsp.GetBytes(random);
            }
            // The 24 bytes give 32 Base64 characters. '+' and '/' become '-' and '_', and any '='
            // is dropped, which yields the URL-safe Base64 alphabet.
            return Convert
            .ToBase64String(random)
            .Replace("+", "-")
            .Replace("/", "_")
            .Replace("=", string.Empty);
        }
    }
}
