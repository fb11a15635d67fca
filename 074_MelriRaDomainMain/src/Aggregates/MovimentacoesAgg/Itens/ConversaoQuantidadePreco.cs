/*
 * Keeps an item's quantity and unit price both as entered and as converted through an optional
 * conversion factor, with the converted values fixed once in the constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens {

    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class ConversaoQuantidadePreco {
        /// <summary>
        /// Converted quantity, equal to QuantidadeInformada when no factor is given.
        /// </summary>
        public virtual decimal Quantidade { get; protected set; }
        public virtual decimal PrecoUnitario { get; protected set; }
        public virtual decimal QuantidadeInformada { get; protected set; }
        public virtual decimal PrecoUnitarioInformado { get; protected set; }
        public virtual FatorConversao FatorConversao { get; protected set; }
        public virtual EstoqueMovimentacao EstoqueInformado { get; protected set; }
        /// <summary>
        /// Leaves every value at zero and both references null.
        /// </summary>
        public ConversaoQuantidadePreco() { }

        public ConversaoQuantidadePreco(FatorConversao fatorConversao, decimal quantidade, decimal precoUnitario, EstoqueMovimentacao estoqueMovimentacao) {
            this.QuantidadeInformada = quantidade;
            this.PrecoUnitarioInformado = precoUnitario;
            this.FatorConversao = fatorConversao;
            this.EstoqueInformado = estoqueMovimentacao;
            if (!HelperObject.IsNull(fatorConversao)) {
                // Quantity is converted by the factor itself, passing 4 as the second argument.
                this.Quantidade = fatorConversao.Calcular(quantidade, 4);
                // Price goes through the factor returned by ObterFatorConversaoOposto rather than
                // the factor used for quantity.
                this.PrecoUnitario = fatorConversao.ObterFatorConversaoOposto().Calcular(precoUnitario, 4);
            }
            else {
                // With no factor, the entered values pass through unchanged.
                this.Quantidade = quantidade;
                this.PrecoUnitario = precoUnitario;
            }
        }
    }
}
