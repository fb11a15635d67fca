/*
 * Defines the abstract fiscal-document item. It sits on top of ItemDocumentoAuxiliar, which
 * receives every constructor value unchanged. It adds three virtual read-only properties: while
 * the item is valid and its owning movement is a DocumentoFiscalEletronico, they copy the emission
 * purpose and the credit and debit note types from that movement; otherwise they return fixed
 * defaults. It also provides an overridable rule that picks one of the item's three totals as the
 * commission base, according to the collaborator's setting.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public abstract class ItemDocumentoFiscal : ItemDocumentoAuxiliar, IItemDocumentoFiscal
    {
        /// <summary>
        /// Passes all arguments to the base constructor in the same order and adds no checks or
        /// state of its own, so any validation or rounding happens in ItemDocumentoAuxiliar.
        /// </summary>
        protected ItemDocumentoFiscal(decimal quantidade,
                                      int decimaisQuantidade,
                                      decimal precoUnitario,
                                      int decimaisPrecoUnitario,
                                      decimal descontoDigitado,
                                      decimal descontoProporcional,
                                      decimal outrasDespesasDigitado,
                                      decimal outrasDespesasProporcional,
                                      decimal frete,
                                      decimal seguro,
                                      DateTime dataHora,
                                      string observacao,
                                      ProdutoServicoHistorico produtoServicoHistorico,
                                      ObjectId produtoServicoEmpresaReferencia,
                                      NCMNBS ncmNbs,
                                      PessoaHistorico empresa,
                                      PessoaHistorico destinatario,
                                      bool cancelado,
                                      string observacaoDigitada,
                                      IEnumerable<Autorizacao> autorizacoes,
                                      IPISCOFINS pis,
                                      IPISCOFINS cofins,
                                      string numeroPedidoCompra,
                                      string numeroItemPedidoCompra,
                                      IPercentualReformaTributaria percentualReformaTributaria,
                                      Segmentacao segmentacao)
            : base(quantidade,
                   decimaisQuantidade,
                   precoUnitario,
                   decimaisPrecoUnitario,
                   descontoDigitado,
                   descontoProporcional,
                   outrasDespesasDigitado,
                   outrasDespesasProporcional,
                   frete,
                   seguro,
                   dataHora,
                   observacao,
                   produtoServicoHistorico,
                   produtoServicoEmpresaReferencia,
                   ncmNbs,
                   empresa,
                   destinatario,
                   cancelado,
                   observacaoDigitada,
                   autorizacoes,
                   pis,
                   cofins,
                   numeroPedidoCompra,
                   numeroItemPedidoCompra,
                percentualReformaTributaria,
                segmentacao)
        {
            
        }

        /// <summary>
        /// Adds nothing to the base parameterless constructor, so every value stays at the base's
        /// defaults until it is set elsewhere.
        /// </summary>
        public ItemDocumentoFiscal()
        {
        }

        #region Virtual Anulado
        /// <summary>
        /// Valido is tested first, so ObterMovimentacao is not called at all for an invalid item.
        /// When the movement is not a DocumentoFiscalEletronico, each read returns a new NFeNormal
        /// instance rather than a shared one.
        /// </summary>
        public virtual FinalidadeEmissaoNFe FinalidadeEmissaoNFe => Valido && ObterMovimentacao().Is<DocumentoFiscalEletronico>()
            ? ObterMovimentacao().To<DocumentoFiscalEletronico>().FinalidadeEmissaoNfe
            : new NFeNormal();

        /// <summary>
        /// Same guard as FinalidadeEmissaoNFe, but falls back to TipoNotaCredito.Codigo_1 when the
        /// item is invalid or the movement is not an electronic fiscal document.
        /// </summary>
        public virtual TipoNotaCredito TipoNotaCredito => Valido && ObterMovimentacao().Is<DocumentoFiscalEletronico>()
            ? ObterMovimentacao().To<DocumentoFiscalEletronico>().TipoNotaCredito
            : TipoNotaCredito.Codigo_1;

        /// <summary>
        /// Same guard again, with TipoNotaCredito.Codigo_4 replaced by TipoNotaDebito.Codigo_4 as
        /// the fallback value.
        /// </summary>
        public virtual TipoNotaDebito TipoNotaDebito => Valido && ObterMovimentacao().Is<DocumentoFiscalEletronico>()
            ? ObterMovimentacao().To<DocumentoFiscalEletronico>().TipoNotaDebito
            : TipoNotaDebito.Codigo_4;

        /// <summary>
        /// Returns the total that the collaborator's BaseCalculoComissao setting selects, and
        /// subclasses may override the choice. A null pessoaHistorico fails on the property read
        /// before any case is chosen.
        /// </summary>
        protected virtual decimal ObterBaseCalculoComissao(ColaboradorHistorico pessoaHistorico)
        {
            switch (pessoaHistorico.BaseCalculoComissao)
            {
                // ValorBruto maps to TotalBruto, ValorTotal to Total, and ValorLiquido to
                // TotalLiquido; each case returns at once, so there is no fall-through.
                case Infrastructure.Crosscutting.Enum.BaseCalculoComissao.ValorBruto:
                    return TotalBruto;
                case Infrastructure.Crosscutting.Enum.BaseCalculoComissao.ValorTotal:
                    return Total;
                case Infrastructure.Crosscutting.Enum.BaseCalculoComissao.ValorLiquido:
                    return TotalLiquido;
            }

            // Reached for any value outside the three handled cases, including an integer cast to
            // the enum that names no member. The exception carries no parameter name or message.
            throw new ArgumentOutOfRangeException();
        }
        #endregion
    }
}
