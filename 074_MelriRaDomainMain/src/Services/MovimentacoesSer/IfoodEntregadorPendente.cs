/*
 * Keeps a process-wide, in-memory store of pending delivery-person records keyed by company id and
 * order id, each stamped with when it arrived and valid for eight hours. Guardar purges expired
 * entries and then stores or overwrites one. Remover drops an entry only if its external id still
 * matches. Retirar takes an entry out and returns it only while it is unexpired.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public static class IfoodEntregadorPendente
    {
        public class EntregadorPendente
        {
            public EntregadorPendente()
            {
            }

            public EntregadorPendente(string nome, string idExterno, DateTime recebidoEm) : this()
            {
                Nome = nome;
                IdExterno = idExterno;
                RecebidoEm = recebidoEm;
            }

            public virtual string Nome { get; }
            public virtual string IdExterno { get; }
            public virtual DateTime RecebidoEm { get; }
        }

        private static readonly ConcurrentDictionary<string, EntregadorPendente> pendentes;
        private static readonly TimeSpan validade;

        public static void Guardar(string idEmpresa, string orderId, string nome, string idExterno)
        {
            Limpar();
            // The key joins both ids with a pipe, so company "A" and order "10" give "A|10"; a
            // later save for the same order replaces the earlier entry.
            pendentes[$"{idEmpresa}|{orderId}"] = new EntregadorPendente(nome, idExterno, DateTime.Now);
        }

        public static void Remover(string idEmpresa, string orderId, string idExterno)
        {
            EntregadorPendente entregadorPendente;
            string chave = $"{idEmpresa}|{orderId}";
            // Matching the external id stops a removal for an earlier delivery person from
            // discarding a newer one saved for the same order.
            if (pendentes.TryGetValue(chave, out entregadorPendente) && string.Equals(entregadorPendente.IdExterno, idExterno))
            {
                pendentes.TryRemove(chave, out entregadorPendente);
            }
        }

        public static EntregadorPendente Retirar(string idEmpresa, string orderId)
        {
            EntregadorPendente entregadorPendente;
            // The entry is removed before the expiry check, so an expired entry is discarded too
            // and null is returned.
            if (!pendentes.TryRemove($"{idEmpresa}|{orderId}", out entregadorPendente))
            {
                return null;
            }

            DateTime expiracao = entregadorPendente.RecebidoEm.Add(validade);
            return expiracao > DateTime.Now ? entregadorPendente : null;
        }

        private static void Limpar()
        {
            // Keys are copied into a list first, so removal does not run while the filtered query
            // is still enumerating.
            foreach (string chave in pendentes.Where(x => x.Value.RecebidoEm.Add(validade) <= DateTime.Now)
                                               .Select(x => x.Key)
                                               .ToList())
            {
                EntregadorPendente removido;
                pendentes.TryRemove(chave, out removido);
            }
        }

        static IfoodEntregadorPendente()
        {
            pendentes = new ConcurrentDictionary<string, EntregadorPendente>();
            validade = TimeSpan.FromHours(8);
        }
    }
}
