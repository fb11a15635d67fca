/*
 * Turns a set of fiscal documents into Fortes Fiscal merchandise-note records (Nfm), one per
 * eligible document. Callers get the shared instance from GetInstance, set parameters, documents,
 * payments, receipts and a movement lookup through the Com methods, then call Build, which reads
 * all of them. Build filters out consumer, manual, cupom, utility and service models and drops a
 * cancelled document when an active one with the same number and series exists. CriarNfm fills the
 * header from the document, adds fields for specific document types, stops early for cancelled
 * documents and otherwise adds participant, totals and sub-records from other singleton builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MoreLinq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class NotasFiscaisMercadoriasBuilder
    {
        /// <summary>
        /// Lazily created shared instance, so every value set through the Com methods stays on it
        /// across calls until it is set again.
        /// </summary>
        private static NotasFiscaisMercadoriasBuilder _instance;
        private IEnumerable<DocumentoFiscal> _documentoFiscais;
        private ParametrosArquivoContabilidade _parametros;
        private Func<string, Movimentacao> _actionObterMovimentacaoPorId;
        private IEnumerable<ParcelaPagamento> _pagamentos;
        private IEnumerable<ParcelaRecebimento> _recebimentos;

        private NotasFiscaisMercadoriasBuilder()
        {
        }

        /// <summary>
        /// Source documents for Build; must be set before Build, which enumerates it directly.
        /// </summary>
        public virtual IEnumerable<DocumentoFiscal> DocumentosFiscais
        {
            get { return _documentoFiscais; }
            protected set { _documentoFiscais = value; }
        }

        /// <summary>
        /// Parameters read by Build and CriarNfm through FortesFiscal and passed on to several
        /// sub-record builders, so they must be set before Build.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros
        {
            get { return _parametros; }
            protected set { _parametros = value; }
        }

        /// <summary>
        /// Lookup from a movement id string to a Movimentacao, used for adjustment NF-e references
        /// and passed to the referenced-document builder.
        /// </summary>
        public virtual Func<string, Movimentacao> ActionObterMovimentacaoPorId
        {
            get { return _actionObterMovimentacaoPorId; }
            protected set { _actionObterMovimentacaoPorId = value; }
        }

        /// <summary>
        /// Payment installments handed unchanged to the invoice sub-record builder.
        /// </summary>
        public virtual IEnumerable<ParcelaPagamento> Pagamentos
        {
            get { return _pagamentos; }
            protected set { _pagamentos = value; }
        }

        public virtual IEnumerable<ParcelaRecebimento> Recebimentos
        {
            get { return _recebimentos; }
            protected set { _recebimentos = value; }
        }

        /// <summary>
        /// Creates the instance on first call and returns the same one afterwards.
        /// </summary>
        public static NotasFiscaisMercadoriasBuilder GetInstance()
        {
            return _instance ?? (_instance = new NotasFiscaisMercadoriasBuilder());
        }

        public virtual NotasFiscaisMercadoriasBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;

            return this;
        }

        public virtual NotasFiscaisMercadoriasBuilder ComDocumentosFiscais(
            IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            DocumentosFiscais = documentosFiscais;

            return this;
        }

        public virtual NotasFiscaisMercadoriasBuilder ComActionObterMovimentacaoPorId(
            Func<string, Movimentacao> actionObterMovimentacaoPorId)
        {
            ActionObterMovimentacaoPorId = actionObterMovimentacaoPorId;

            return this;
        }

        public virtual NotasFiscaisMercadoriasBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;

            return this;
        }

        public virtual NotasFiscaisMercadoriasBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;

            return this;
        }

        /// <summary>
        /// Runs the filter below, then maps each surviving document through CriarNfm, skipping
        /// cancelled duplicates.
        /// </summary>
        public virtual IEnumerable<Nfm> Build()
        {
            // A document survives only if it is none of the excluded types or models, has at least
            // one product item, and, when GerarSomenteMovimentacoesCompoeTotalFinanceiro is on,
            // has every item marked CompoeTotalFinanceiro; with that flag off the last condition
            // is always true.
            var documentosFiscaisMercadorias = DocumentosFiscais.Where(x =>
                !(x is NotaFiscalConsumidorEletronica) &&
                !(x is NotaFiscalManual) &&
                !(x is CupomFiscal) &&
                !(x is CupomFiscalEletronico) &&
                x.Modelo.IsNot<NotaFiscalEnergiaEletrica>() &&
                x.Modelo.IsNot<NotaFiscalEnergiaEletricaEletronica>() &&
                x.Modelo.IsNot<NotaFiscalGasCanalizado>() &&
                x.Modelo.IsNot<NotaFiscalAguaCanalizada>() &&
                x.Modelo.IsNot<NotaFiscalPrestacaoServico>() &&
                x.Modelo.IsNot<NotaFiscalServicoTelecomunicacao>() &&
                x.Modelo.IsNot<NotaFiscalServicoComunicacao>() &&
                x.Modelo.IsNot<NotaFiscalServicos>() &&
                x.Modelo.IsNot<NotaFiscalServicoTransporte>() &&
                x.Itens.Any(item => item is IItemDocumentoFiscalProduto) &&
                (!Parametros.FortesFiscal.GerarSomenteMovimentacoesCompoeTotalFinanceiro ||
                 x.Itens.All(item => item.CompoeTotalFinanceiro)));

            var notasFiscaisMercadorias = new List<Nfm>();

            foreach (var documentoFiscal in documentosFiscaisMercadorias)
            {
                // Non-cancelled documents are always emitted. A cancelled one is emitted only when
                // no non-cancelled filtered document shares its Numero and Serie; for example a
                // cancelled note 100 series 1 plus an active note 100 series 1 yields a single
                // record for the active one. The inner Any re-runs the lazy filter for each
                // cancelled document.
                if (!(documentoFiscal.Situacao is Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado) ||
                    !documentosFiscaisMercadorias.Any(x => !(x.Situacao is Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado) &&
                                                           x.Numero.Equals(documentoFiscal.Numero) &&
                                                           x.Serie.Equals(documentoFiscal.Serie)))
                {
                    notasFiscaisMercadorias.Add(CriarNfm(documentoFiscal));
                }
            }

            return notasFiscaisMercadorias;
        }

        /// <summary>
        /// Builds the header first, adds the type-specific blocks, then either returns early for
        /// cancelled documents or appends participant, totals and sub-records.
        /// </summary>
        public virtual Nfm CriarNfm(DocumentoFiscal documentoFiscal)
        {
            // Saida is true for IMovimentacaoSaida documents and DocumentoProprio for
            // NotaFiscalEletronica; the document situation code is derived using the upper-cased
            // UF of the company's main address, and the escrituration date reuses the emission
            // date.
            var nfm = Nfm.Criar()
                .ComTipoMovimentacao(documentoFiscal.Tipo)
                .ComModelo(documentoFiscal.Modelo.Modelo)
                .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                .ComSaida(documentoFiscal is IMovimentacaoSaida)
                .ComDocumentoProprio(documentoFiscal is NotaFiscalEletronica)
                .ComAidf(null)
                .ComSerie(documentoFiscal.Serie)
                .ComNumero(documentoFiscal.Numero)
                .ComFormularioInicial(null)
                .ComFormularioFinal(null)
                .ComDataEmissao(documentoFiscal.DataHoraEmissao)
                .ComSituacaoDocumento(documentoFiscal.ObterSituacaoDocumentoFortesFiscal(documentoFiscal.Empresa
                    .EnderecoPrincipal.ObterSiglaUf().ToUpper()))
                .ComBaseCalculoCofinsPisNaoCumulativos(decimal.Zero)
                .ComCodigoContabil(null)
                .ComReconheceNfe(null)
                .ComNfeInformadaContribuinte(false)
                .ComTotalIcmsDesoneracao(documentoFiscal.TotalIcmsDesonerado)
                .ComDataEscrituracao(documentoFiscal.DataHoraEmissao);

            documentoFiscal.ToDo<NotaFiscalCompra>(compra =>
            {
                // The returned builder is discarded, so this call matters only for its effect on
                // the shared NaturezaOperacaoBuilder instance.
                NaturezaOperacaoBuilder.GetInstance().ComNaturezaOperacao(compra.NaturezaOperacao);

                nfm = nfm.ComSubserie(compra.SubSerie)
                    .ComChaveEletronica(compra.ChaveAcesso);
            });

            // The diferido ICMS flag is true only when the document's TotalIcmsDiferido is above
            // zero; the imported ICMS value comes from the import document itself.
            documentoFiscal.ToDo<NotaFiscalEletronicaEntradaImportacao>(
                importacao =>
                    nfm = nfm.ComUfEmbarque(importacao.UFEmbarque)
                        .ComLocalEmbarque(importacao.LocalEmbarque)
                        .ComIcmsImportacaoDiferido(documentoFiscal.TotalIcmsDiferido > 0)
                        .ComIcmsImportacao(importacao.ValorIcmsImportacao));

            documentoFiscal.ToDo<NotaFiscalEletronica>(nfe =>
            {
                // As in the purchase block, the natureza is pushed into the shared
                // NaturezaOperacaoBuilder; here its Codigo is also written to the record.
                NaturezaOperacaoBuilder.GetInstance().ComNaturezaOperacao(nfe.NaturezaOperacao);

                // The fisco observation is registered with the shared
                // InformacaoComplementarBuilder and the value returned by that call becomes the
                // complementary-information code.
                nfm = nfm.ComNaturezaOperacao(nfe.NaturezaOperacao.Codigo)
                    .ComCodigoInformacaoComplementar(InformacaoComplementarBuilder.GetInstance()
                        .AdicionarInformacaoComplementar(nfe.ObservacaoInteresseFisco))
                    .ComIndicadorOperacaoConsumidorFinal(nfe.IndicadorOperacaoConsumidorFinal is Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.ConsumidorFinal)
                    .ComIndicadorPresencaComprador(nfe.IndicadorPresencaComprador.Codigo)
                    .ComChaveEletronica(nfe.ChaveAcesso);
            });

            documentoFiscal.ToDo<NotaFiscalEletronicaEntrada>(nfe =>
            {
                // Only for adjustment NF-e entries that reference an outgoing NF-e: the first such
                // reference's MovimentacaoReferencia is converted to a string and resolved through
                // ActionObterMovimentacaoPorId, and the access key and fisco observation of the
                // resulting outgoing NF-e are copied into the record.
                if (nfe.FinalidadeEmissaoNfe is Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe.NFeAjuste &&
                    nfe.MovimentacoesReferenciadas.Any(
                        x =>
                            x is
                                Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
                                    .NotaFiscalEletronicaSaidaReferenciada)) ActionObterMovimentacaoPorId.Invoke(
                                        nfe.MovimentacoesReferenciadas.FirstOrDefault(x =>
                                            x is
                                                Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
                                                    .NotaFiscalEletronicaSaidaReferenciada)?.MovimentacaoReferencia
                                            .ToString())
                                        .ToDo<NotaFiscalEletronicaSaida>(
                                            nfeSaida =>
                                                nfm = nfm.ComChaveNfeReferencia(nfeSaida.ChaveAcesso)
                                                    .ComInformacaoAdicionalFisco(nfeSaida.ObservacaoInteresseFisco));
            });

            // HoraSaida is set here from the entry/exit time and may be set again by the
            // contingency step below, so that step must stay after this one.
            documentoFiscal.ToDo<NotaFiscal>(
                notaFiscal =>
                    nfm = nfm.ComDataEntradaSaida(notaFiscal.DataHoraEntradaSaida)
                        .ComHoraSaida(notaFiscal.DataHoraEntradaSaida));

            // Cancelled outgoing NF-e take their cancellation reason from the first Cancelado
            // history entry; if there is none, null is passed.
            if (documentoFiscal is NotaFiscalEletronicaSaida &&
                documentoFiscal.Situacao is Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado)
            {
                nfm = nfm.ComMotivoCancelamento(documentoFiscal.Historicos.FirstOrDefault(x =>
                        x.SituacaoMovimentacao is Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado)
                    ?.Observacao);
            }

            // The Any check guarantees FirstOrDefault finds an entry, so historicoContingencia is
            // not null. Its time becomes the contingency date and is passed to ComHoraSaida after
            // the earlier call.
            if (documentoFiscal.Historicos.Any(x =>
                x.SituacaoMovimentacao is Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Contingencia))
            {
                var historicoContingencia = documentoFiscal.Historicos.FirstOrDefault(x =>
                    x.SituacaoMovimentacao is Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Contingencia);

                nfm = nfm.ComDataContingencia(historicoContingencia.DataHora)
                    .ComHoraSaida(historicoContingencia.DataHora);
            }

            // Cancelled documents stop here, keeping only header and type-specific fields: no
            // participant registration, totals or sub-records.
            if (documentoFiscal.Situacao is Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado)
                return nfm;

            var pessoa = documentoFiscal.Pessoa;

            // Registers the person's reference with the shared ParticipanteBuilder, so participant
            // records match the sender/recipient code written below.
            if (pessoa != null)
                Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes.ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(pessoa.PessoaReferencia.ToString());

            // The sender/recipient code is the person's PessoaReferencia.Increment, or 0 when the
            // document has no person; GNRE fields, IRPJ fields and several flags are written as
            // fixed null, zero or false values.
            return nfm.ComRemetenteDestinatario(pessoa?.PessoaReferencia.Increment ?? 0)
                .ComGnreVinculada(false)
                .ComGnreIcms(null)
                .ComGnreMesAno(null)
                .ComGnreConvenio(null)
                .ComGnreDataVencimento(null)
                .ComGnreDataRecolhimento(null)
                .ComGnreBanco(null)
                .ComGnreAgencia(null)
                .ComGnreAgenciaDv(null)
                .ComGnreAutenticado(null)
                .ComProdutos(documentoFiscal.TotalProdutos)
                .ComFrete(documentoFiscal.TotalFrete)
                .ComSeguro(documentoFiscal.TotalSeguro)
                .ComOutrasDespesas(documentoFiscal.TotalOutrasDespesas)
                .ComIpi(documentoFiscal.TotalIpi)
                .ComSubstituicaoRetido(documentoFiscal.TotalSubstituicaoTributaria)
                .ComServicosIss(documentoFiscal.TotalServicos)
                .ComDescontoTotal(documentoFiscal.TotalDescontos)
                .ComValorTotal(documentoFiscal.Total)
                .ComQuantidadeItensProdutos(documentoFiscal.Itens.Count(x => x is IItemDocumentoFiscalProduto))
                .ComSubstituicaoRecolher(false)
                .ComAntecipadoRecolher(false)
                .ComDiferencialAliquota(documentoFiscal.Itens.OfType<IItemDocumentoFiscalProduto>().Any(x => x.Percentual is Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces.IPercentualInterestadual))
                .ComValorContabilSubstituicaoTributaria(documentoFiscal.TotalSubstituicaoTributaria)
                .ComBaseCalculoSubstituicaoTributaria(documentoFiscal.TotalBaseCalculoIcmsSubstituicaoTributaria)
                .ComValorContabilAntecipado(decimal.Zero)
                .ComIssRetido(documentoFiscal.IssRetido > 0)
                .ComDataRetencaoIss(null)
                .ComServico(null)
                .ComDataEntradaEstado(null)
                .ComModalidadeFrete(documentoFiscal.ModalidadeFrete.ModalidadeEscrituracaoFiscal)
                .ComFatura(documentoFiscal.ObterTipoFaturaFortesFiscal())
                .ComNumeroEcf(null)
                .ComNumeroCupomFiscal(null)
                .ComCofinsRetidoFonte(documentoFiscal.TotalCofinsSubstituicaoTributaria)
                .ComReceitaTributavelCofins(documentoFiscal.TotalCofins)
                .ComPisRetidoFonte(documentoFiscal.TotalPisSubstituicaoTributaria)
                .ComReceitaTributavelPis(documentoFiscal.TotalPis)
                .ComCslRetidoFonte(documentoFiscal.TotalCslRetido)
                .ComReceitaTributavelCsl1(documentoFiscal.TotalCsll)
                .ComReceitaTributavelCsl2(decimal.Zero)
                .ComIrpjRetidoFonte(decimal.Zero)
                .ComReceitaTributavelIrpj1(decimal.Zero)
                .ComReceitaTributavelIrpj2(decimal.Zero)
                .ComReceitaTributavelIrpj3(decimal.Zero)
                .ComReceitaTributavelIrpj4(decimal.Zero)
                .ComGeraTransferencia(false)
                .ComObservacao(documentoFiscal.Observacao)
                .ComAliquotaSubstituicaoTributaria(documentoFiscal.MediaAliquotaIcmsSubstituicaoTributaria)
                .ComInssRetidoFonte(documentoFiscal.InssRetido)
                .ComPnm(ProdutosNotaFiscalMercadoriaBuilder.GetInstance()
                    .ComDocumentoFiscal(documentoFiscal)
                    .ComParamtros(Parametros)
                    .Build())
                .ComInm(IcmsIpiNotaFiscalMercadoriaBuilder.GetInstance()
                    .ComDocumentoFiscal(documentoFiscal)
                    .ComParametros(Parametros)
                    .Build())
                .ComAnm(IcmsAntecipadoNotaFiscalMercadoriaBuilder.GetInstance()
                    .Build())
                .ComSnm(SubstituicaoTributariaNotaFiscalMercadoriaBuilder.GetInstance()
                    .ComDocumentoFiscal(documentoFiscal)
                    .ComParametros(Parametros)
                    .Build())
                .ComDnm(IcmsDiferenciaAliquotasNotaFiscalMercadoriaTerceiroBuilder.GetInstance()
                    .Build())
                .ComDal(IcmsDiferenciaAliquotasNotaFiscalMercadoriaPropriaBuilder.GetInstance()
                    .ComDocumentoFiscal(documentoFiscal)
                    .Build())
                .ComSvn(ServicosNotaFiscalMercadoriaBuilder.GetInstance()
                    .ComParametros(Parametros)
                    .ComDocumentoFiscal(documentoFiscal)
                    .Build())
                .ComTsn(TributacaoServicosNotaFiscalMercadoriaBuilder.GetInstance()
                    .ComDocumentoFiscal(documentoFiscal)
                    .ComParametros(Parametros)
                    .Build())
                .ComOvn(OutrosValoresNotaFiscalMercadoriaBuilder.GetInstance()
                    .Build())
                .ComOnm(OperacoesImportacaoNotaFiscalMercadoriaBuilder.GetInstance()
                    .ComDocumentoFiscal(documentoFiscal)
                    .Build())
                .ComDtr(DetalhesTransporteNotaFiscalMercadoriaBuilder.GetInstance()
                    .ComDocumentoFiscal(documentoFiscal.To<IMovimentacaoVeiculoTransporte>())
                    .Build())
                .ComFdf(FaturasNotaFiscalMercadoriaBuilder.GetInstance()
                    .ComDocumentoFiscal(documentoFiscal)
                    .ComPagamentos(Pagamentos)
                    .ComRecebimentos(Recebimentos)
                    .Build())
                .ComDfr(DocumentoFiscalReferenciadoNotaFiscalMercadoriaBuilder.GetInstance()
                    .ComDocumentoFiscal(documentoFiscal)
                    .ComActionObterMovimentacaoPorId(ActionObterMovimentacaoPorId)
                    .Build())
                .ComPrm(ProcessosReferenciadosNotaFiscalMercadoriaBuilder.GetInstance()
                    .Build());
        }
    }
}
