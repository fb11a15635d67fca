/*
 * Defines an abstract document item that adds freight, insurance, a fiscal operation, a
 * segmentation and PIS, COFINS and tax-reform percentage objects to the base Item. The constructor
 * hands the shared item data to the base, sets freight and insurance through their setters, and
 * keeps the tax objects in protected fields. Each tax getter calls SetarItem with the current item
 * before returning the object, so whatever the caller reads is tied to this item. Freight and
 * insurance are added on top of Total in the tax-base values and on top of the base TotalLiquido.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public abstract class ItemDocumentoAuxiliar : Item, IItemDocumentoAuxiliar
    {
        protected IPISCOFINS _pis;

        protected IPISCOFINS _cofins;

        protected IPercentualReformaTributaria _percentualReformaTributaria;

        public ItemDocumentoAuxiliar()
        {
        }

        protected ItemDocumentoAuxiliar(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario, decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado, decimal outrasDespesasProporcional, decimal frete, decimal seguro, DateTime dataHora, string observacao, ProdutoServicoHistorico produtoServicoHistorico, ObjectId produtoServicoEmpresaReferencia, NCMNBS ncmNbs, PessoaHistorico empresa, PessoaHistorico destinatario, bool cancelado, string observacaoDigitada, IEnumerable<Autorizacao> autorizacoes, IPISCOFINS pis, IPISCOFINS cofins, string numeroPedidoCompra, string numeroItemPedidoCompra, IPercentualReformaTributaria percentualReformaTributaria, Segmentacao segmentacao)
            : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, dataHora, observacao, produtoServicoHistorico, produtoServicoEmpresaReferencia, ncmNbs, empresa, destinatario, cancelado, observacaoDigitada, autorizacoes, numeroPedidoCompra, numeroItemPedidoCompra)
        {
            // These go through the virtual setters, so an override of SetarFrete or SetarSeguro in
            // a subclass also runs during construction.
            SetarFrete(frete);

            SetarSeguro(seguro);

            _pis = pis;

            _cofins = cofins;

            _percentualReformaTributaria = percentualReformaTributaria;

            Segmentacao = segmentacao;
        }

        /// <summary>
        /// Returns an empty string unless the movement is an EstoqueBaseMovimentacao. Otherwise it
        /// joins each stock entry's additional info with commas and skips empty texts. It adds a
        /// "Seriais: " prefix when every entry is an ItemEstoqueSerial.
        /// </summary>
        public virtual string ObterInformacaoAdicionaisProduto(EstoqueMovimentacao estoqueMovimentacao)
        {
            if (estoqueMovimentacao.IsNot<EstoqueBaseMovimentacao>())
                return string.Empty;

            // The Select is lazy, so ObterInformacoesAdicionaisProduto runs on each entry only
            // when the joins below enumerate it.
            IEnumerable<string> info = estoqueMovimentacao.To<EstoqueBaseMovimentacao>().Lista.Select(est => est.ObterInformacoesAdicionaisProduto());

            // All is true for an empty list, so a base movement with no entries yields "Seriais: "
            // followed by nothing.
            if (estoqueMovimentacao.To<EstoqueBaseMovimentacao>().Lista.All(x => x.Is<ItemEstoqueSerial>()))
                return string.Format("Seriais: {0}", string.Join(",", info.Where(inf => inf != string.Empty)));

            return string.Join(",", info.Where(inf => inf != string.Empty));
        }

        #region "Propriedades"

        public virtual decimal Frete { get; protected set; }

        public virtual decimal Seguro { get; protected set; }

        public virtual OperacaoFiscal OperacaoFiscal { get; protected set; }

        public virtual Segmentacao Segmentacao { get; protected set; }

        /// <summary>
        /// For example, Total 100, Frete 10 and Seguro 5 give a base of 115.
        /// </summary>
        public virtual decimal ValorParaCalculoBaseImposto
        {
            get
            {
                return this.Total + this.Frete + this.Seguro;
            }
        }

        /// <summary>
        /// This is the same sum as ValorParaCalculoBaseImposto, minus the reform taxes. For
        /// example, Total 100, Frete 10, Seguro 5 and reform taxes of 8 give 107.
        /// </summary>
        public virtual decimal ValorParaCalculoBaseImpostoReformaTributaria
        {
            get
            {
                return this.Total + this.Frete + this.Seguro - this.SomarImpostosReformaTributaria();
            }
        }

        public virtual decimal ValorParaCalculoBaseImpostoSt
        {
            get
            {
                return this.Total
                       + this.Frete
                       + this.Seguro;
            }
        }

        /// <summary>
        /// For example, a base TotalLiquido of 90, Frete 10 and Seguro 5 give 105.
        /// </summary>
        public override decimal TotalLiquido
        {
            get
            {
                return base.TotalLiquido + this.Frete + this.Seguro;
            }
        }

        public abstract Tributacao Tributacao { get; }

        public abstract decimal Aliquota { get; }

        /// <summary>
        /// Every read rebinds the stored PIS object to this item before returning it. When no PIS
        /// was given, the null-conditional call skips the binding and null is returned.
        /// </summary>
        public virtual IPISCOFINS PIS
        {
            get
            {
                _pis?.SetarItem(this);

                return _pis;
            }
            protected set
            {
                _pis = value;
            }
        }

        /// <summary>
        /// This works like PIS: each read calls SetarItem(this) on the stored COFINS object, and
        /// the getter returns null when none is set.
        /// </summary>
        public virtual IPISCOFINS COFINS
        {
            get
            {
                _cofins?.SetarItem(this);

                return _cofins;
            }
            protected set
            {
                _cofins = value;
            }
        }

        public virtual void SetarFrete(decimal frete)
        {
            this.Frete = frete;
        }

        public virtual void SetarSeguro(decimal seguro)
        {
            this.Seguro = seguro;
        }

        public virtual void SetarOperacaoFiscal(OperacaoFiscal operacaoFiscal)
        {
            this.OperacaoFiscal = operacaoFiscal;
        }

        /// <summary>
        /// Each read binds the reform-tax percentage object to this item, so its calculations see
        /// the current item. When none was given, the getter returns null.
        /// </summary>
        public virtual IPercentualReformaTributaria PercentualReformaTributaria
        {
            get
            {
                _percentualReformaTributaria?.SetarItem(this);

                return _percentualReformaTributaria;
            }
            protected set
            {
                _percentualReformaTributaria = value;
            }
        }

        #endregion "Propriedades"
    }
}
