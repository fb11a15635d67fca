/*
 * Holds a service credit for a person: a product or service reference and a quantity, both
 * strings, plus a decimal price. After construction, only the quantity can change publicly.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos
{
    public class CreditoServico
    {
        public virtual string ProdutoServicoEmpresaReferencia { get; protected set; }
        public virtual string QuantidadeCredito { get; protected set; }
        public virtual decimal Preco { get; protected set; }

        public virtual void SetarQuantidadeCredito(string quantidadeNova)
        {
            QuantidadeCredito = quantidadeNova;
        }

        /// <summary>
        /// Runs the parameterless constructor first, then assigns the three arguments without
        /// checks.
        /// </summary>
        public CreditoServico(string servico, string quantidadeCredito, decimal preco) : this()
        {
            ProdutoServicoEmpresaReferencia = servico;
            QuantidadeCredito = quantidadeCredito;
            Preco = preco;
        }

        public CreditoServico() : base()
        {

        }
    }
}
