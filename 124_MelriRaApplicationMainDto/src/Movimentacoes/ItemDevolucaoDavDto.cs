/*
 * Holds one returned product line of a DAV return (reference, product reference, description and
 * returned quantity), with a Null-object subclass. String fields start empty, so a new instance
 * reads no nulls.
 */
using NullGuard;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Registers the Null subclass for DataContract serialization of this type.
    /// </summary>
    [KnownType(typeof(ItemDevolucaoDavDtoNull))]
    public class ItemDevolucaoDavDto
    {
        public virtual string MovimentacaoReferencia { get => _movimentacaoReferencia; set => _movimentacaoReferencia = value; }
        public virtual string ProdutoServicoEmpresaReferencia { get => _produtoServicoEmpresaReferencia; set => _produtoServicoEmpresaReferencia = value; }
        public virtual string ProdutoServicoDescricao { get => _produtoServicoDescricao; set => _produtoServicoDescricao = value; }
        public virtual decimal QuantidadeDevolvida { get; set; }

        #region Internal Members
        [AllowNull]
        string _movimentacaoReferencia = string.Empty;

        [AllowNull]
        string _produtoServicoEmpresaReferencia = string.Empty;

        [AllowNull]
        string _produtoServicoDescricao = string.Empty;

        #endregion
    }

    /// <summary>
    /// Overrides only the getters, so a value written through the inherited setters is stored but
    /// never read back: these always return empty strings and 0.
    /// </summary>
    public class ItemDevolucaoDavDtoNull : ItemDevolucaoDavDto
    {
        #region Getters That Handle Null Values
        public override string MovimentacaoReferencia => string.Empty;
        public override string ProdutoServicoEmpresaReferencia => string.Empty;
        public override string ProdutoServicoDescricao => string.Empty;
        public override decimal QuantidadeDevolvida => 0;
        #endregion
    }
}
