/*
 * Integer setting on Inteiro for the default status filter when searching receivables and
 * payables.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class OpcaoSituacaoPadrao
        : Inteiro
    {
        public OpcaoSituacaoPadrao(int valor)
            : base(valor, "Situação padrão na pesquisa de contas a receber/pagar")
        {
        }

        /// <summary>
        /// No number or label; passes itself to Inicializar.
        /// </summary>
        public OpcaoSituacaoPadrao()
        {
            this.Inicializar(this);
        }
    }
}
