/*
 * Request posted by ApiDePagar.ConfirmarBoletosSincronizados after the slips read by
 * SincronizarBoletos have been stored.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto
{
    /// <summary>
    /// Confirms the slip changes the system has stored, by id and status.
    /// </summary>
    public class ConfirmarSincronizacaoBoleto : IApiDePagar
    {
        public static ConfirmarSincronizacaoBoleto Criar()
        {
            return new ConfirmarSincronizacaoBoleto();
        }

        public List<Transacoes> transacoes { get; set; }

        [JsonIgnore]
        public string Endpoint => "v2/boletos/atualizados/confirmacao";
        public ConfirmarSincronizacaoBoleto ComTransacoes(IEnumerable<Transacoes> valor)
        {
            // Copies into a new list, so later changes to the source sequence do not alter the
            // body; a null sequence makes the List constructor throw.
            transacoes = new List<Transacoes>(valor);
            return this;
        }
    }
}
