using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    /// <summary>
    /// Item de uma proposta de fornecedor, correspondendo 1:1 ao item da cotação visado.
    /// <para>Guarda o preco unitário ofertado e, opcionalmente, a quantidade mínima, o múltiplo de venda, a marca ofertada e o prazo de entrega daquele item</para>
    /// </summary>
    public class PropostaItem
    {
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="itemCotacaoReferencia">Item da cotação referenciado por esta proposta</param>
        /// <param name="disponivel">Informa se o item está disponível para fornecimento</param>
        /// <param name="precoUnitario">Preço unitário ofertado pelo fornecedor</param>
        /// <param name="quantidadeMinima">Quantidade mínima de venda</param>
        /// <param name="multiploVenda">Múltiplo de venda (venda deve ser em múltiplos desta quantidade)</param>
        /// <param name="marcaOfertada">Marca do produto ofertado</param>
        /// <param name="prazoEntregaDias">Prazo de entrega em dias para este item</param>
        /// <param name="observacao">Observação sobre o item ofertado</param>
        public PropostaItem(ObjectId itemCotacaoReferencia, bool disponivel, decimal precoUnitario, decimal quantidadeMinima = 0, decimal multiploVenda = 0, string marcaOfertada = null, int prazoEntregaDias = 0, string observacao = null)
        {
            // The offer line must point to a cotação item, because it matches that item one to
            // one.
            AssertionConcern.AssertArgumentFalse(itemCotacaoReferencia.IsDefaultOrEmpty(), "O item da cotação referenciado pela proposta não foi informado.");
            AssertionConcern.AssertArgumentTrue(precoUnitario >= 0, "O preço unitário da proposta não pode ser negativo.");
            AssertionConcern.AssertArgumentTrue(quantidadeMinima >= 0, "A quantidade mínima da proposta não pode ser negativa.");
            AssertionConcern.AssertArgumentTrue(multiploVenda >= 0, "O múltiplo de venda da proposta não pode ser negativo.");

            AssertionConcern.AssertArgumentTrue(prazoEntregaDias >= 0, "O prazo de entrega da proposta não pode ser negativo.");
            // The checks above allow a price of 0; only an available item must have a price above
            // zero.
            if (disponivel)
                AssertionConcern.AssertArgumentFalse(precoUnitario <= 0, "Informe o preço unitário do item ofertado ou marque-o como indisponível.");

            this.ItemCotacaoReferencia = itemCotacaoReferencia;
            this.Disponivel = disponivel;
            // An unavailable item always stores price 0, whatever price was passed, so later price
            // comparisons never pick up a price for an item that cannot be supplied.
            this.PrecoUnitario = disponivel ? precoUnitario : 0;
            this.QuantidadeMinima = quantidadeMinima;
            this.MultiploVenda = multiploVenda;
            this.MarcaOfertada = marcaOfertada;
            this.PrazoEntregaDias = prazoEntregaDias;
            this.Observacao = observacao;
        }

        /// <summary>
        /// Parameterless constructor that skips every check above, so an instance built this way
        /// may hold an empty reference and negative values.
        /// </summary>
        public PropostaItem()
        {
        }

        public virtual ObjectId ItemCotacaoReferencia { get; protected set; }
        public virtual bool Disponivel { get; protected set; }
        public virtual decimal PrecoUnitario { get; protected set; }
        public virtual decimal QuantidadeMinima { get; protected set; }
        public virtual decimal MultiploVenda { get; protected set; }
        public virtual string MarcaOfertada { get; protected set; }
        public virtual int PrazoEntregaDias { get; protected set; }
        public virtual string Observacao { get; protected set; }

        /// <summary>
        /// Informa se a proposta atende a quantidade desejada (a partir da quantidade mínima de venda).
        /// </summary>
        public virtual bool AtendeQuantidade(decimal quantidadeDesejada)
        {
            // A minimum of 0 means no minimum, so any quantity, including 0, is accepted.
            // Otherwise the check is inclusive: minimum 10 accepts 10.
            return QuantidadeMinima <= 0 || quantidadeDesejada >= QuantidadeMinima;
        }

        /// <summary>
        /// Ajusta a quantidade desejada ao múltiplo de venda, arredondando para cima.
        /// Se não houver múltiplo definido, retorna a quantidade desejada sem alterações.
        /// </summary>
        public virtual decimal AjustarParaMultiplo(decimal quantidadeDesejada)
        {
            // A multiple of 0 means no multiple; the early return also keeps the division below
            // from dividing by zero.
            if (MultiploVenda <= 0)
                return quantidadeDesejada;

            // Worked example: multiple 12, wanted 30 gives Ceiling(2.5) = 3, so 36; an exact
            // multiple such as 24 stays 24. A negative wanted quantity rounds toward zero, so -30
            // gives -24.
            decimal quantidadeAjustada = decimal.Ceiling(quantidadeDesejada / MultiploVenda) * MultiploVenda;
            return quantidadeAjustada;
        }
    }
}
