/*
 * Abstract base for a typed outgoing fiscal document item. It adds a price table, a
 * government-buyer flag and a rate reduction percentage to the inherited typed-item data. The full
 * constructor forwards nearly every argument to the base class, then requires PIS and COFINS and
 * stores the three extra values.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public abstract class ItemDocumentoFiscalSaidaDigitado : ItemDocumentoFiscalDigitado, IItemDocumentoFiscalSaida
    {
        #region Construtores

        /// <summary>
        /// Parameterless construction skips the PIS and COFINS checks and leaves TabelaPreco null,
        /// VendaOrgaoGovernamental false and PercentualReducaoAliquota zero.
        /// </summary>
        public ItemDocumentoFiscalSaidaDigitado()
        {
        }
        
        /// <summary>
        /// Only tabelaPreco, vendaOrgaoGovernamental and percentualReducaoAliquota are handled
        /// here; all other arguments go to the base constructor, where pis and cofins are passed
        /// after autorizacoes rather than in parameter order.
        /// </summary>
        protected ItemDocumentoFiscalSaidaDigitado(decimal quantidade
            , decimal precoUnitario
            , decimal descontoDigitado
            , decimal descontoProporcional
			, decimal outrasDespesasDigitado
            , decimal outrasDespesasProporcional
			, DateTime dataHora
            , string observacao
            , ProdutoServicoHistorico produtoServico
            , ObjectId produtoServicoEmpresaReferencia
            , NCMNBS ncmNbs
            , IPISCOFINS pis
			, IPISCOFINS cofins
			, decimal frete
            , decimal seguro
			, decimal total
            , decimal totalBruto
            , bool cancelado
            , TabelaPreco tabelaPreco
            , string observacaoDigitada
            , IEnumerable<Autorizacao> autorizacoes
            , string numeroPedidoCompra
            , string numeroItemPedidoCompra
            , PessoaHistorico empresa
            , PessoaHistorico destinatario
            , IPercentualReformaTributaria percentualReformaTributaria
            , bool vendaOrgaoGovernamental
            , decimal percentualReducaoAliquota
            , Segmentacao segmentacao)
			: base(quantidade, precoUnitario, descontoDigitado, descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, dataHora, observacao, produtoServico, produtoServicoEmpresaReferencia, ncmNbs, frete, seguro, total, totalBruto, cancelado, observacaoDigitada, autorizacoes, pis, cofins, numeroPedidoCompra, numeroItemPedidoCompra, empresa, destinatario, percentualReformaTributaria, segmentacao)
		{
            // The base constructor has already received pis and cofins before these checks run.
            // The message embeds the runtime type name, so a failure reports the concrete
            // subclass, not this abstract class.
            AssertionConcern.AssertArgumentNotNull(pis, string.Format(Messages.exception_NaoPodeSerNulo, "pis", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(cofins, string.Format(Messages.exception_NaoPodeSerNulo, "cofins", GetType().Name));

            // No null check is made for tabelaPreco, so an item may have no price table.
            TabelaPreco = tabelaPreco;
            VendaOrgaoGovernamental = vendaOrgaoGovernamental;
            // Stored exactly as passed, with no range check; a negative or above-100 value is
            // accepted here.
            PercentualReducaoAliquota = percentualReducaoAliquota;
        }
        #endregion
        #region Propriedades

        public virtual TabelaPreco TabelaPreco { get; protected set; }

        public virtual bool VendaOrgaoGovernamental { get; protected set; }

        public virtual decimal PercentualReducaoAliquota { get; protected set; }

		#endregion
    }
}
