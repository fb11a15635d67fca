/*
 * Tracks, for each merchant id, the time until which item batch sync must wait after a 429
 * response. RegistrarBloqueio stores that deadline in a shared static concurrent dictionary.
 * TempoRestante reads it back as the wait still left.
 */
using System;
using System.Collections.Concurrent;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    /// <summary>
    /// Controla o cooldown por empresa após receber 429 no batch de itens do iFood.
    /// </summary>
    public static class IfoodItemSyncThrottle
    {
        private static readonly ConcurrentDictionary<string, DateTime> _bloqueios;
        private static readonly TimeSpan _defaultBackoff;

        public static TimeSpan TempoRestante(string merchantId)
        {
            // Storing and checking both use local DateTime.Now, so the two stay comparable.
            DateTime agora = DateTime.Now;
            // An unknown id, or a deadline that has already passed, gives TimeSpan.Zero. Expired
            // entries are never removed.
            if (_bloqueios.TryGetValue(merchantId, out var bloqueio) && bloqueio > agora)
            {
                return bloqueio - agora;
            }

            return TimeSpan.Zero;
        }

        public static void RegistrarBloqueio(string merchantId, TimeSpan? retryAfter)
        {
            // A null or shorter Retry-After is raised to the 30-minute default. For example, null
            // becomes 0 and then 30 minutes, while 45 minutes stays 45.
            TimeSpan backoff = retryAfter.GetValueOrDefault() > _defaultBackoff
                ? retryAfter.GetValueOrDefault()
                : _defaultBackoff;
            // The indexer replaces any earlier deadline for the merchant, even one that ends
            // later.
            _bloqueios[merchantId] = DateTime.Now.Add(backoff);
        }

        static IfoodItemSyncThrottle()
        {
            _bloqueios = new ConcurrentDictionary<string, DateTime>();
            _defaultBackoff = TimeSpan.FromMinutes(30);
        }
    }
}
