/*
 * Holds one date-time setting on the DataHora base; only a parameterless constructor exists, so no
 * value or text is passed in.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class HoraFinalValidadeTicketConsumo : DataHora
    {
        public HoraFinalValidadeTicketConsumo()
            : base()
        {
        }
    }
}
