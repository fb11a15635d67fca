/*
 * Boleano setting that forwards its flag to the base with a label about hiding the IBS, CBS and
 * Imposto Seletivo totals on the NF-e DANFE.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SuprimirTotaisReformaTributariaDanfeNfe : Boleano
    {
        public SuprimirTotaisReformaTributariaDanfeNfe(bool valor) : base(valor, "Suprimir os totais de IBS, CBS e Imposto Seletivo no DANFE - NF-e") { }

        /// <summary>
        /// Without an argument, base() completes before PopularTodasOrganizacoes receives this
        /// instance.
        /// </summary>
        public SuprimirTotaisReformaTributariaDanfeNfe() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
