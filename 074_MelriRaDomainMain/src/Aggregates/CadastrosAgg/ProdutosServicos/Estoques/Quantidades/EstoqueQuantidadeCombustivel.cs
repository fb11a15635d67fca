/*
 * Abstract EstoqueQuantidade subtype that adds an ObjectId reference, AbastecimentoReferencia, and
 * a decimal TotalLiquido, both settable only by the class and its subclasses.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public abstract class EstoqueQuantidadeCombustivel : EstoqueQuantidade
    {
        public virtual ObjectId AbastecimentoReferencia { get; protected set; }
        public virtual decimal TotalLiquido { get; protected set; }

        public EstoqueQuantidadeCombustivel() : base()
        { }
    }
}
