/*
 * Builds a CreditoServico through chained setters that each return the same factory. Values are
 * held in fields until Criar passes them to the constructor, so setter order does not matter.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos
{
    public class CreditoServicoFactory
    {
        private string mServico;
        private string mQuantidadeCredito;
        private decimal mPreco;

        public virtual CreditoServicoFactory SetarServico(string servico)
        {
            mServico = servico;
            return this;
        }

        public virtual CreditoServicoFactory SetarQuantidadeCredito(string quantidadeCredito)
        {
            mQuantidadeCredito = quantidadeCredito;
            return this;
        }

        public virtual CreditoServicoFactory SetarPreco(decimal preco)
        {
            mPreco = preco;
            return this;
        }

        /// <summary>
        /// Any value never set keeps its default. Skipping SetarPreco gives a price of 0, and
        /// skipping a string setter passes null. Repeated calls reuse the current values.
        /// </summary>
        public virtual CreditoServico Criar()
        {
            return new CreditoServico(mServico, mQuantidadeCredito, mPreco);
        }
    }
}
