/*
 * Boleano setting whose flag reaches the base with a label about reopening a table or customer
 * account when a fiscal receipt is cancelled.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class TornarMesaContaPendenteAoCancelarCupom : Boleano
    {
        public TornarMesaContaPendenteAoCancelarCupom(bool valor) : base(valor, "Tornar mesa/conta cliente aberta ao cancelar cupom fiscal") { }

        /// <summary>
        /// With no value given, base() runs before this object is passed to
        /// PopularTodasOrganizacoes.
        /// </summary>
        public TornarMesaContaPendenteAoCancelarCupom() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
