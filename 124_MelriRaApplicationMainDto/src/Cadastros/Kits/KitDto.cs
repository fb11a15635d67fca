/*
 * Data-transfer types for a kit made of items, each with a quantity and a price, plus null-object
 * subclasses that stand in for a missing kit or item. ItemKitDto works out per-item totals from
 * Quantidade and the price and cost values nested under ProdutoEmpresa. KitDto.Total adds up one
 * of the two item sale totals, and UtilizarPrecoDosItensAoVender picks which one. The Null
 * subclasses override the getters to return fixed zero or empty values, and KnownType lets a
 * DataContract serializer accept them where the base type is declared.
 */
using NullGuard;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.Dto.Cadastros.Kits
{
    [NullGuard(ValidationFlags.All)]
    [KnownType(typeof(ItemKitDtoNull))]
    public class ItemKitDto
    {
        public virtual decimal Quantidade { get; set; }

        public virtual decimal PrecoVenda { get; set; }

        public virtual decimal CustoTotal
        {
            get
            {
                // Each null-conditional link falls back to zero when any part of the chain is
                // missing. For example, Quantidade 3 and Custo.Valor 2.50 give 7.50.
                return Quantidade * (ProdutoEmpresa?.Preco?.Custo?.Valor ?? decimal.Zero);
            }
        }

        public virtual decimal CustoMedioTotal
        {
            get
            {
                // The average cost is read from the product nested one level deeper,
                // ProdutoEmpresa.ProdutoEmpresa. A missing link there gives zero.
                return Quantidade * (ProdutoEmpresa?.ProdutoEmpresa?.ValorCustoMedio ?? decimal.Zero);
            }
        }

        public virtual decimal CustoUltimaCompraTotal
        {
            get
            {
                return Quantidade * (ProdutoEmpresa?.ProdutoEmpresa?.ValorPrecoUltimaCompra ?? decimal.Zero);
            }
        }

        public virtual string ProdutoReferencia { get; set; } = string.Empty;

        /// <summary>
        /// The default is a null object, so the sale total below can read Preco without a null
        /// check.
        /// </summary>
        public virtual ProdutoServicoEmpresaDto ProdutoEmpresa { get; set; } = new ProdutoServicoEmpresaDtoNull();

        public virtual decimal TotalSeUtilizarPrecoDosItensAoVender
        {
            get
            {
                // KitDto.Total sums this when UtilizarPrecoDosItensAoVender is true. For example,
                // 2 × 10.00 gives 20.00.
                return Quantidade * PrecoVenda;
            }
        }

        public virtual decimal TotalSeNaoUtilizarPrecoDosItensAoVender
        {
            get
            {
                // There is no null-conditional here, so a non-null ProdutoEmpresa and Preco are
                // needed. KitDto.Total sums this when UtilizarPrecoDosItensAoVender is false.
                return Quantidade * ProdutoEmpresa.Preco.PrecoVendaVigente;
            }
        }
    }

    /// <summary>
    /// Only the getters are overridden, so assigning these properties stores into the base fields
    /// while reads still return zero or empty. The cost totals are not overridden and come out as
    /// zero, because Quantidade reads zero.
    /// </summary>
    [NullGuard(ValidationFlags.All)]
    public class ItemKitDtoNull : ItemKitDto
    {
        public override decimal PrecoVenda
        {
            get { return decimal.Zero; }
        }

        public override string ProdutoReferencia
        {
            get { return string.Empty; }
        }

        public override decimal Quantidade
        {
            get { return decimal.Zero; }
        }

        public override ProdutoServicoEmpresaDto ProdutoEmpresa
        {
            // A new null product is built on every read.
            get { return new ProdutoServicoEmpresaDtoNull(); }
        }

        public override decimal TotalSeUtilizarPrecoDosItensAoVender
        {
            get { return decimal.Zero; }
        }

        public override decimal TotalSeNaoUtilizarPrecoDosItensAoVender
        {
            get { return decimal.Zero; }
        }
    }

    [NullGuard(ValidationFlags.All)]
    [KnownType(typeof(KitDtoNull))]
    public class KitDto : EntityDto
    {
        /// <summary>
        /// Selects which item total KitDto.Total adds up: the item's own PrecoVenda or the
        /// product's current sale price.
        /// </summary>
        public virtual bool UtilizarPrecoDosItensAoVender { get; set; }

        private string _descricao = string.Empty;
        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        private string _codigoInterno = string.Empty;
        public virtual string CodigoInterno
        {
            get { return _codigoInterno; }
            set { _codigoInterno = value; }
        }

        public virtual bool EnviarParaBalanca { get; set; }

        /// <summary>
        /// The empty List&lt;ItemKitDtoNull&gt; fits IEnumerable&lt;ItemKitDto&gt; through
        /// covariance.
        /// </summary>
        private IEnumerable<ItemKitDto> _itens = new List<ItemKitDtoNull>();
        public virtual IEnumerable<ItemKitDto> Itens
        {
            get { return _itens; }
            set { _itens = value; }
        }

        public virtual decimal Total
        {
            get
            {
                // For example, items of 2 × 10.00 and 1 × 5.00 give 25.00. An empty Itens gives
                // zero.
                if (!UtilizarPrecoDosItensAoVender)
                    return Itens.Sum(x => x.TotalSeNaoUtilizarPrecoDosItensAoVender);

                return Itens.Sum(x => x.TotalSeUtilizarPrecoDosItensAoVender);
            }
        }

        public override string ToText
        {
            get { return Descricao; }
        }
    }

    /// <summary>
    /// Null kit whose reads are fixed, so a kit with items assigned to it still reports no items
    /// and a Total of zero.
    /// </summary>
    [NullGuard(ValidationFlags.All)]
    public class KitDtoNull : KitDto
    {
        public override bool UtilizarPrecoDosItensAoVender
        {
            get { return false; }
        }

        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override string CodigoInterno
        {
            get { return string.Empty; }
        }

        public override bool EnviarParaBalanca
        {
            get { return false; }
        }

        public override IEnumerable<ItemKitDto> Itens
        {
            // A fresh empty list is returned on every read, and any assigned items are ignored.
            get { return new List<ItemKitDtoNull>(); }
        }

        public override decimal Total
        {
            get { return decimal.Zero; }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override System.DateTime DataInclusao
        {
            get { return System.DateTime.MinValue; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override System.TimeSpan Versao
        {
            get { return System.TimeSpan.Zero; }
        }
    }
}
