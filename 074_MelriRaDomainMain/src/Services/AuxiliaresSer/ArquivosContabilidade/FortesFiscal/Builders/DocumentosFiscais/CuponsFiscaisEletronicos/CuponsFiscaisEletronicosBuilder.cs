/*
 * Turns the electronic fiscal coupons found among the configured fiscal documents into Cpe records
 * for the accounting export. Callers set parameters, documents and receipt instalments through the
 * Com methods, then call Build. Build fills each record's header from the coupon and asks other
 * singleton builders for its child collections. It also registers each coupon's recipient with the
 * shared participant builder as a side effect.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MoreLinq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.CuponsFiscaisEletronicos
{
    /// <summary>
    /// Fluent builder whose configuration lives in its properties, so each Build reflects whatever
    /// values were last set on the shared instance.
    /// </summary>
    public class CuponsFiscaisEletronicosBuilder
    {
        /// <summary>
        /// Single shared instance, created on the first GetInstance call and reused afterwards, so
        /// values set by one caller stay visible to the next.
        /// </summary>
        private static CuponsFiscaisEletronicosBuilder _instance;

        /// <summary>
        /// Private so that instances can only be obtained through GetInstance.
        /// </summary>
        private CuponsFiscaisEletronicosBuilder()
        {
        }

        /// <summary>
        /// Documentos fiscais.
        /// </summary>
        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais { get; protected set; }

        /// <summary>
        /// Parâmetros de arquivo de contabilidade.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }

        /// <summary>
        /// Parcelas de recebimentos.
        /// </summary>
        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

        public static CuponsFiscaisEletronicosBuilder GetInstance()
        {
            // The null-coalescing assignment creates the instance only when the field is still
            // null, and every later call returns that same object.
            return _instance ?? (_instance = new CuponsFiscaisEletronicosBuilder());
        }

        /// <summary>
        /// Parametros is dereferenced for every coupon in Build and passed to most child builders,
        /// so it must be set before Build runs.
        /// </summary>
        public virtual CuponsFiscaisEletronicosBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;

            return this;
        }

        /// <summary>
        /// Any sequence of fiscal documents is accepted here; Build keeps only the electronic
        /// coupons.
        /// </summary>
        public virtual CuponsFiscaisEletronicosBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            DocumentosFiscais = documentosFiscais;

            return this;
        }

        /// <summary>
        /// These receipt instalments are used only by the invoice builder, and only for coupons
        /// that are not cancelled.
        /// </summary>
        public virtual CuponsFiscaisEletronicosBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;

            return this;
        }

        /// <summary>
        /// Produces one Cpe per electronic coupon, in the order the coupons appear in
        /// DocumentosFiscais.
        /// </summary>
        public virtual IEnumerable<Cpe> Build()
        {
            // OfType drops every document that is not a CupomFiscalEletronico, so other document
            // kinds produce no record.
            return DocumentosFiscais
                .OfType<CupomFiscalEletronico>()
                .Select(a =>
                    {
                        // Recording the person's reference lets the participant builder include
                        // this recipient. A coupon without a person skips this step and gets
                        // destinatario 0 below.
                        if (a.Pessoa != null)
                            ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(a.Pessoa.PessoaReferencia.ToString());

                        // Cancellation is decided by the runtime type of Situacao. A cancelled
                        // coupon still yields a header with its totals, but every child collection
                        // is left empty and Fcp is null.
                        var cancelado = a.Situacao is Cancelado;

                        // Fields with no source on the coupon are sent as 0 or null. The withheld
                        // ISS flag is derived by comparison, so IssRetido 0 gives false and 5.00
                        // gives true. Each child builder is a shared singleton reconfigured with
                        // this coupon before its own Build. The Prt builder receives no coupon
                        // data.
                        return Cpe.Criar()
                            .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                            .ComData(a.DataHoraEmissao)
                            .ComChaveEletronica(HelperString.ExtrairChaveDfe(a.ChaveAcesso))
                            .ComNumeroSerieEcf(a.NumeroFabricacaoSat)
                            .ComNumero(a.Numero.ToString())
                            .ComCancelado(cancelado)
                            .ComDestinatario(a.Pessoa != null ? a.Pessoa.PessoaReferencia.Increment : 0)
                            .ComValorTotal(a.TotalBruto)
                            .ComDescontos(a.TotalDescontos)
                            .ComOutrasDespesas(0)
                            .ComSubstituicao(a.TotalSubstituicaoTributaria)
                            .ComAcrescimo(a.TotalAcrescimo)
                            .ComTroco(a.ObterValorTroco())
                            .ComReceitaTributavelCofins(a.TotalBaseCalculoCofins)
                            .ComReceitaTributavelPis(a.TotalBaseCalculoPis)
                            .ComReceitaTributavelCsl1(a.TotalCsll)
                            .ComReceitaTributavelCsl2(0)
                            .ComReceitaTributavelIrpj1(0)
                            .ComReceitaTributavelIrpj2(0)
                            .ComReceitaTributavelIrpj3(0)
                            .ComReceitaTributavelIrpj4(0)
                            .ComFatura(a.ObterTipoFaturaFortesFiscal())
                            .ComObservacao(a.Observacao)
                            .ComCodigoContabil(null)
                            .ComInformacoesAdicionais(null)
                            .ComTotalServicoIss(0)
                            .ComCofinsRetidoFonte(a.TotalCofinsSt)
                            .ComPisRetidoFonte(a.TotalPisSt)
                            .ComCslRetidoFonte(a.TotalCslRetido)
                            .ComIrpjRetidoFonte(0)
                            .ComIssRetido(a.IssRetido > 0)
                            .ComInssRetidoFonte(a.InssRetido)
                            .ComPce(cancelado
                                ? Enumerable.Empty<Pce>()
                                : ProdutosCupomFiscalEletronicoBuilder.GetInstance()
                                    .ComDocumentoFiscal(a)
                                    .ComParametros(Parametros)
                                    .Build())
                            .ComCfi(cancelado
                                ? Enumerable.Empty<Cfi>()
                                : IcmsCupomFiscalEletronicoBuilder.GetInstance()
                                    .ComDocumentoFiscal(a)
                                    .ComParametros(Parametros)
                                    .Build())
                            .ComOcf(cancelado
                                ? Enumerable.Empty<Ocf>()
                                : OutrosValoresCupomFiscalEletronicoBuilder.GetInstance()
                                    .ComDocumentoFiscal(a)
                                    .ComParametros(Parametros)
                                    .Build())
                            .ComFpc(cancelado
                                ? Enumerable.Empty<Fpc>()
                                : FormasPagamentoCupomFiscalEletronicoBuilder.GetInstance()
                                    .ComDocumentoFiscal(a)
                                    .ComParametros(Parametros)
                                    .Build())
                            .ComFcp(cancelado
                                ? null
                                : FaturasCupomFiscalEletronicoBuilder.GetInstance()
                                    .ComDocumentoFiscal(a)
                                    .ComRecebimentos(Recebimentos)
                                    .Build())
                            .ComPrt(cancelado ? Enumerable.Empty<Prt>() : ProcessorReferenciadoCupomFiscalEletronicoBuilder.GetInstance().Build())
                            .ComSce(cancelado
                                ? Enumerable.Empty<Sce>()
                                : ServicosCupomFiscalEletronicoBuilder.GetInstance().ComCupomFiscalEletronico(a)
                                    .ComParametros(Parametros)
                                    .Build())
                            .ComTce(cancelado
                                ? Enumerable.Empty<Tce>()
                                : TributacaoServicosCupomFiscalEletronicoBuilder.GetInstance().ComCupomFiscalEletronico(a)
                                    .ComParametros(Parametros)
                                    .Build());
                    })
                    .ToListEmptyWhenNull();
        }
    }
}
