/*
 * Carries one item of a sale-price formation: a product-service record, its price, a quantity, the
 * price adjustments used to compute the sale price, and a cost-price history. Every reference
 * member starts as an empty list or a Null-suffixed placeholder, and its setter throws
 * ArgumentNullException on null, so readers never get null back. FormacaoPrecoVendaItemDtoNull is
 * the placeholder item, and its getters return fixed empty values. The KnownType attribute lets a
 * data-contract serializer accept that subtype wherever the base type is declared.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(FormacaoPrecoVendaItemDtoNull))]
    public class FormacaoPrecoVendaItemDto
    {
        /// <summary>
        /// The placeholder defaults keep every getter non-null before any assignment, and the
        /// guarded setters below preserve that.
        /// </summary>
        private ProdutoServicoEmpresaDto _produtoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
        private PrecoDto _preco = new PrecoDtoNull();
        private IEnumerable<AlteracaoPrecoDto> _indicesCalculoPrecoDeVenda = new List<AlteracaoPrecoDto>();
        private string _id = string.Empty;
        private IEnumerable<PrecoHistoricoDto> _historicoPrecoCusto = Enumerable.Empty<PrecoHistoricoDto>();

        public virtual ProdutoServicoEmpresaDto ProdutoServicoEmpresa 
        { 
            get { return _produtoServicoEmpresa; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _produtoServicoEmpresa = value;
            }
        }
        public virtual PrecoDto Preco 
        { 
            get { return _preco; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _preco = value;
            }
        }
        /// <summary>
        /// Quantidade has no guard, so any decimal is stored as given, including zero or a negative
        /// value.
        /// </summary>
        public virtual decimal Quantidade { get; set; }
        public virtual IEnumerable<AlteracaoPrecoDto> IndicesCalculoPrecoDeVenda
        {
            get { return _indicesCalculoPrecoDeVenda; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _indicesCalculoPrecoDeVenda = value;
            }
        }
        public virtual string Id 
        { 
            get { return _id; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _id = value;
            }
        }
        public virtual IEnumerable<PrecoHistoricoDto> HistoricoPrecoCusto
        {
            get { return _historicoPrecoCusto; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _historicoPrecoCusto = value;
            }
        }
    }
    /// <summary>
    /// Reads return only empty or zero values, whatever was assigned. Only the getters are
    /// overridden, so the inherited setters still run their null check and store the value, but
    /// these getters never read it.
    /// </summary>
    public class FormacaoPrecoVendaItemDtoNull : FormacaoPrecoVendaItemDto
    {
        public override decimal Quantidade
        {
            get { return decimal.Zero; }
        }

        public override IEnumerable<AlteracaoPrecoDto> IndicesCalculoPrecoDeVenda
        {
            // IEnumerable covariance lets a sequence of the Null subtype stand in for the base
            // element type.
            get { return Enumerable.Empty<AlteracaoPrecoDtoNull>(); }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override IEnumerable<PrecoHistoricoDto> HistoricoPrecoCusto
        {
            get { return Enumerable.Empty<PrecoHistoricoDto>(); }
        }

        public override ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            // A new placeholder is built on each read, so two reads never return the same
            // instance.
            get { return new ProdutoServicoEmpresaDtoNull(); }
        }

        public override PrecoDto Preco
        {
            get { return new PrecoDtoNull(); }
        }
    }
}
