/*
 * Boleano setting that forwards its flag to the base type with a label covering items removed from
 * DAV, DAV-OS and Orçamento.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ManterItemRemovidoDav : Boleano
    {
        public ManterItemRemovidoDav(bool valor) : base(valor, "Manter item removido de DAV, DAV-OS e Orçamento") { }

        /// <summary>
        /// With no argument, base() runs before PopularTodasOrganizacoes receives this object.
        /// </summary>
        public ManterItemRemovidoDav() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
