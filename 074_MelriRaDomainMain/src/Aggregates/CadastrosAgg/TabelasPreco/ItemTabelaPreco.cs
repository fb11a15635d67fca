using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    public class ItemTabelaPreco : IHash
    {
        /// <summary>
        /// Preco referencia do item.
        /// </summary>
        public virtual ObjectId PrecoReferencia { get; protected set; }

        /// <summary>
        /// Preco do item.
        /// </summary>
        public virtual decimal Preco { get; protected set; }

        /// <summary>
        /// Percentual de comissão item.
        /// </summary>
        public virtual decimal PercentualComissaoItem { get; protected set; }

        /// <summary>
        /// Referência da empresa.
        /// </summary>
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Hash do item.
        /// </summary>
        public virtual string Hash { get; protected set; }

        /// <summary>
        /// Acréscimo ou desconto.
        /// </summary>
        public virtual ITipoOperacao Operacao { get; protected set; }

        /// <summary>
        /// Parameterless constructor leaves every property at its default, including a null Hash
        /// and Operacao.
        /// </summary>
        public ItemTabelaPreco()
        {
        }

        public ItemTabelaPreco(ObjectId precoReferencia, decimal preco, ObjectId empresaReferencia, ITipoOperacao operacao, decimal percentualComissaoItem)
        {
            PrecoReferencia = precoReferencia;
            Preco = preco;
            EmpresaReferencia = empresaReferencia;

            // The hash is taken here, while Operacao and PercentualComissaoItem still hold their
            // defaults. Moving these assignments above or below this line changes the stored hash.
            Hash = new ChavePaf<ItemTabelaPreco, ChavePafP2ItemTabelaPrecoLayout>(this).Hash;

            Operacao = operacao;
            PercentualComissaoItem = percentualComissaoItem;
        }
    }
}
