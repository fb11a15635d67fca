/*
 * Abstract base for stock quantity entries that are tied to a movement. It adds a unit price, a
 * net total, a numeric movement type with a derived description, and references to the movement
 * and to a person. Setters are protected, so only subclasses assign these values.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public abstract class EstoqueQuantidadeTipo : EstoqueQuantidade
    {
        public virtual decimal PrecoUnitario { get; protected set; }
        public virtual decimal TotalLiquido { get; protected set; }

        public virtual int TipoMovimentacao { get; protected set; }
        /// <summary>
        /// Computed on every read from TipoMovimentacao through the helper, so it always follows
        /// the current type code.
        /// </summary>
        public virtual string TipoMovimentacaoDescricao
        {
            get
            {
                return TiposMovimentacaoEstoqueQuantidade.ObterDescricaoTipoMovimentacao(this.TipoMovimentacao);
            }
        }

        [IndexAttribute("MovimentacaoReferencia")]
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }
        public virtual ObjectId PessoaReferencia { get; protected set; }

        /// <summary>
        /// Reports only the movement description, leaving out prices and references.
        /// </summary>
        public override string ToString()
        {
            return $@"TipoMovimentacaoDescricao: {this.TipoMovimentacaoDescricao}";
        }

        public EstoqueQuantidadeTipo()
        {

        }

    }

}
