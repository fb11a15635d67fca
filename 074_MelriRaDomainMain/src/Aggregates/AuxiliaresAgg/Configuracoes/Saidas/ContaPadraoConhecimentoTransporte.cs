/*
 * Texto setting that holds a string, which is forwarded to the base type together with the label
 * "Conta padrão".
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ContaPadraoConhecimentoTransporte : Texto
    {
        public ContaPadraoConhecimentoTransporte(string valor) : base(valor, "Conta padrão") { }

        /// <summary>
        /// The no-argument path runs base() and then calls PopularTodasOrganizacoes with this
        /// object.
        /// </summary>
        public ContaPadraoConhecimentoTransporte() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
