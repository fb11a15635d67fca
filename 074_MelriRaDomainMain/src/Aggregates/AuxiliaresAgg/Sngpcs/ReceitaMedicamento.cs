/*
 * Holds one medicine line of a prescription with its classifications, registration, lot,
 * quantities, description and product reference. The constructor with arguments checks the two
 * quantities before assigning, the parameterless one checks nothing. After construction only the
 * product reference has a public way to change.
 */
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs
{
    public class ReceitaMedicamento
    {
        public virtual UsoProlongado UsoProlongado { get; protected set; }
        public virtual ClasseTerapeutica ClasseTerapeutica { get; protected set; }
        public virtual UnidadeMedidaMedicamento UnidadeMedidaMedicamento { get; protected set; }
        public virtual string RegistroMinisterioSaude { get; protected set; }
        public virtual string Lote { get; protected set; }
        public virtual decimal Quantidade { get; protected set; }
        public virtual decimal QuantidadeVenda { get; protected set; }
        public virtual string DescricaoMedicamento { get; protected set; }
        public virtual string ProdutoServicoReferencia { get; protected set; }

        /// <summary>
        /// Runs no assertions, so an instance made this way keeps default values, zero quantities
        /// included.
        /// </summary>
        public ReceitaMedicamento()
        {
        }

        public ReceitaMedicamento(
            UsoProlongado usoProlongado,
            ClasseTerapeutica classeTerapeutica,
            UnidadeMedidaMedicamento unidadeMedidaMedicamento,
            string registroMinisterioSaude,
            string lote,
            decimal quantidade,
            decimal quantidadeVenda,
            string descricaoMedicamento,
            string produtoServicoReferencia)
        {
            // A sold quantity of zero always passes; otherwise it may not exceed the prescribed
            // one: 10 against 12 fails, 10 against 10 passes. This check runs first, so quantidade
            // 0 with quantidadeVenda 5 gets this message.
            AssertionConcern.AssertArgumentTrue(quantidade >= quantidadeVenda || quantidadeVenda == 0m, $"{descricaoMedicamento}: quantidade prescrita deve ser maior ou igual a {quantidadeVenda}.");
            // Needed because quantidade 0 with quantidadeVenda 0 passes the previous check.
            AssertionConcern.AssertArgumentTrue(quantidade > 0m, $"{descricaoMedicamento}: quantidade prescrita deve ser maior que zero.");

            this.UsoProlongado = usoProlongado;
            this.ClasseTerapeutica = classeTerapeutica;
            this.UnidadeMedidaMedicamento = unidadeMedidaMedicamento;
            this.RegistroMinisterioSaude = registroMinisterioSaude;
            this.Lote = lote;
            this.Quantidade = quantidade;
            this.QuantidadeVenda = quantidadeVenda;
            this.DescricaoMedicamento = descricaoMedicamento;
            this.ProdutoServicoReferencia = produtoServicoReferencia;
        }

        /// <summary>
        /// Overwrites the reference with no check.
        /// </summary>
        public virtual void PreencherProdutoServicoReferencia(string produtoServicoReferencia)
        {
            this.ProdutoServicoReferencia = produtoServicoReferencia;
        }
    }
}
