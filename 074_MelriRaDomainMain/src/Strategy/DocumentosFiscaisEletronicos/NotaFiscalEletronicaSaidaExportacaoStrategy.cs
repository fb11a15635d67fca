/*
 * Builds the electronic invoice facade for an export-type outbound invoice
 * (NotaFiscalEletronicaSaidaExportacao). Instanciar checks the entity, runs the base setup, and
 * then fills the factories inherited from the base strategy: document URLs, identification data,
 * contributor observations and export data. Obter then calls Criar on every factory and assembles
 * the final document, so it depends on Instanciar having run first on the same instance.
 * SetarObsContPagamento turns the payments into field/text observation pairs. These pairs cover
 * totals per payment kind, Pix identifiers, the total and the change, or a payment description
 * when there are no payment items.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class NotaFiscalEletronicaSaidaExportacaoStrategy : NotaFiscalEletronicaBaseStrategy<NotaFiscalEletronicaSaidaExportacao>
    {
        /// <summary>
        /// Read only in Obter, where it supplies the CSC identifier, the CSC and the flag for QR
        /// code version 3.
        /// </summary>
        private readonly IConfiguracaoFacade Configuracao;
        /// <summary>
        /// Passed to the document factory in both Instanciar and Obter, so both calls receive the
        /// same value.
        /// </summary>
        private readonly string UrlVisualizacaoQrCode;
        private readonly string UrlVisualizacaoChaveAcesso;

          #region Overrides of EntityBaseStrategy


        /// <summary>
        /// Returns null when Class is null or fails the exact-type check for
        /// NotaFiscalEletronicaSaidaExportacao; otherwise configures the factories and returns
        /// this, ready for Obter.
        /// </summary>
        public override IStrategy<IDocumentoFiscalBaseFacade> Instanciar()
        {
            if (HelperObject.IsNull(Class) || !HelperObject.IsExactlyObject<NotaFiscalEletronicaSaidaExportacao>(Class))
                return null;

            // Runs before the export-specific settings below, so those settings are applied after
            // the base configuration.
            base.Instanciar();
            
            DocumentoFacadeFactory.SetarTipoNfe(true)
                                  .SetarUrlConsultaQrCode(UrlVisualizacaoQrCode)
                                  .SetarUrlConsultaChaveAcesso(UrlVisualizacaoChaveAcesso);

            // Only populates InfAdicFacadeFactory, so its position relative to the identification
            // settings does not change the result.
            SetarObsContPagamento();

            IdeFacadeFactory
                .SetarDataHoraSaidaEntrada(ObterDataHoraSaidaEntrada())
                .SetarTipoNfe(true)
                .SetarTipoNotaFiscal(1)
                .SetarVendaOrgaoGovernamental(Class.VendaOrgaoGovernamental)
                .SetarOrgaoGovernamental(Class.OrgaoGovernamental)
                .SetarPercentualReducaoAliquota(Class.PercentualReducaoAliquota)
                .SetarTipoOperacaoEnteGovernamental(Class.TipoOperacaoEnteGovernamental)
                .SetarChaveAcessoDocumentoAnteriorGovernamental(Class.ChaveAcessoDocumentoAnteriorGovernamental)
                .SetarIndicadorLocalOperacao((int?) Class.IndicadorLocalOperacao?.Codigo ?? 0)
                .SetarDataPrevisaoEntrega(Class.DataPrevisaoEntrega);
            
            SetarExportacao();

            // Returning this lets the caller chain straight into Obter.
            return this;
        }

        /// <summary>
        /// Builds the contributor observation list in a fixed order: plain payments, voucher
        /// groups, POS groups, card groups, digital wallet groups, Pix pairs (when the UF requires
        /// them), TOTAL, and TROCO last. When there are no payment items, only the
        /// PagamentoRecebimento description lines are used.
        /// </summary>
        private void SetarObsContPagamento()
        {
            var documentoClass = HelperObject.To<NotaFiscalEletronica>(Class);

            // ToListEmptyWhenNull turns a null collection into an empty list, so a document
            // without payment items goes to the else branch.
            var itensPagamentos = documentoClass.ItensPagamentos.ToListEmptyWhenNull();
            var observacoesContribuinte = new List<IObsContItemFacade>();
            // Rounded to two decimals so the comparison with the rounded payment sum is not thrown
            // off by extra decimal places.
            var valorTotalDocumento = HelperDecimal.ArredondarParaDuasCasasDecimais(documentoClass.Total);

            if (!HelperObject.IsNull(itensPagamentos) && itensPagamentos.Any())
            {
                var valorTotal = HelperDecimal.ArredondarParaDuasCasasDecimais(itensPagamentos.Sum(itemPagamento => itemPagamento.ValorDigitado));
                var diferenca = valorTotal - valorTotalDocumento;
                // Change is taken from the overpayment when there is one. Example: payments of 50
                // and 60 sum to 110, the total is 100, so diferenca is 10 and troco is 10. With
                // payments of exactly 100, diferenca is 0 and the document's own Troco is used.
                var troco = diferenca > decimal.Zero ? diferenca : documentoClass.Troco;

                var documentoFiscalEletronico = HelperObject.To<DocumentoFiscalEletronico>(Class);
                if (documentoFiscalEletronico != null)
                {
                    // Payments that are not card, digital wallet, POS or voucher each give one
                    // line: the accent-free description plus " R$", and the value in pt-BR "n2"
                    // format, e.g. 1234.5 becomes "1.234,50".
                    var observacoesOutrosPagamentos = documentoFiscalEletronico.ItensPagamentos
                        .Where(itemPagamento => !(itemPagamento is IItemPagamentoCartao) && !(itemPagamento is ItemPagamentoCarteiraDigital) && !(itemPagamento is ItemPagamentoTerminalPos) && !(itemPagamento is ItemPagamentoVale))
                        .Select(itemPagamento => ObsContItemFacadeFactory.Init().SetarCampo(HelperString.RemoverAcentos(itemPagamento.Descricao, false) + " R$").SetarTexto(itemPagamento.ValorDigitado.ToString("n2", new CultureInfo("pt-BR"))).Criar())
                        .ToListEmptyWhenNull();
                    observacoesContribuinte.AddRange(observacoesOutrosPagamentos);
                }

                var documentoVale = HelperObject.To<DocumentoFiscalEletronico>(Class);

                if (documentoVale != null)
                {
                    // Voucher payments are flattened into their InformacoesVales and grouped by
                    // description, giving one line per description with the summed Valor.
                    var observacoesContribuinteGroupByVale = (documentoVale.ItensPagamentos.OfType<ItemPagamentoVale>())
                        .SelectMany(itemPagamentoCartao => itemPagamentoCartao.InformacoesVales)
                        .GroupBy(informacaoVale => informacaoVale.Descricao)
                        .Select(groupCreditoDebito => ObsContItemFacadeFactory.Init().SetarCampo(HelperString.RemoverAcentos(groupCreditoDebito.Key,false) + " R$").SetarTexto(groupCreditoDebito.Sum(x=> x.Valor).ToString("n2", new CultureInfo("pt-BR"))).Criar())
                        .ToListEmptyWhenNull();
                    observacoesContribuinte.AddRange(observacoesContribuinteGroupByVale);
                }

                var documentoTerminalPos = HelperObject.To<DocumentoFiscalEletronico>(Class);
                if (documentoTerminalPos != null)
                {
                    // POS transactions are grouped by DescricaoDanfe. Keys of up to 17 characters
                    // get the " R$" suffix, while longer keys are used without it. For example, a
                    // 20-character key has no suffix. Each line's text is the summed Valor.
                    var pagamentosTransacoes = (documentoTerminalPos.ItensPagamentos.OfType<ItemPagamentoTerminalPos>())
                        .SelectMany(itemPagamentoCartao => itemPagamentoCartao.PagamentosTransacoes)
                        .GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe)
                        .Select(groupCreditoDebito => ObsContItemFacadeFactory.Init().SetarCampo(groupCreditoDebito.Key.Length <= 17 ? HelperString.RemoverAcentos(groupCreditoDebito.Key, false) + " R$" : HelperString.RemoverAcentos(groupCreditoDebito.Key, false)).SetarTexto(groupCreditoDebito.Sum(x => x.Valor).ToString("n2"
                            , new CultureInfo("pt-BR"))).Criar()).ToListEmptyWhenNull();

                    observacoesContribuinte.AddRange(pagamentosTransacoes);
                }

                var documentoCredito = HelperObject.To<DocumentoFiscalEletronico>(Class);

                if (documentoCredito != null)
                {
                    // Card payments are grouped through InformacoesTransacaoRelatorio by
                    // DescricaoDanfe, summing ValorTotal rather than Valor, with the same
                    // 17-character suffix rule.
                    var observacoesContribuinteGroupByCartao = (documentoCredito.ItensPagamentos.OfType<IItemPagamentoCartao>())
                        .SelectMany(itemPagamentoCartao => itemPagamentoCartao.InformacoesTransacaoRelatorio)
                        .GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe)
                        .Select(groupCreditoDebito => ObsContItemFacadeFactory.Init().SetarCampo(groupCreditoDebito.Key.Length <= 17 ? HelperString.RemoverAcentos(groupCreditoDebito.Key, false) + " R$" : HelperString.RemoverAcentos(groupCreditoDebito.Key, false)).SetarTexto(groupCreditoDebito.Sum(x=> x.ValorTotal).ToString("n2", new CultureInfo("pt-BR"))).Criar())
                        .ToListEmptyWhenNull();
                    observacoesContribuinte.AddRange(observacoesContribuinteGroupByCartao);
                }

                var documentoCarteiraDigital = HelperObject.To<DocumentoFiscalEletronico>(Class);

                if (documentoCarteiraDigital != null)
                {
                    // Digital wallet payments are grouped by DescricaoDanfe over
                    // InformacoesTransacao, summing Valor, with the same 17-character suffix rule.
                    var observacoesContribuinteGroupByCarteira = (documentoCarteiraDigital.ItensPagamentos.OfType<ItemPagamentoCarteiraDigital>())
                        .SelectMany(itemPagamentoCarteiraDigital => itemPagamentoCarteiraDigital.InformacoesTransacao)
                        .GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe)
                        .Select(groupCreditoDebito => ObsContItemFacadeFactory.Init().SetarCampo(groupCreditoDebito.Key.Length <= 17 ? HelperString.RemoverAcentos(groupCreditoDebito.Key, false) + " R$" : HelperString.RemoverAcentos(groupCreditoDebito.Key, false)).SetarTexto(groupCreditoDebito.Sum(x=> x.Valor).ToString("n2", new CultureInfo("pt-BR"))).Criar())
                        .ToListEmptyWhenNull();
                    observacoesContribuinte.AddRange(observacoesContribuinteGroupByCarteira);
                }

                var empresa = documentoClass.Empresa;
                // These are direct casts, so an issuer or main address of another runtime type
                // throws InvalidCastException instead of skipping the Pix block.
                var pessoaHistorico = (PessoaHistorico) empresa;
                var enderecoHistorico = (EnderecoHistorico) pessoaHistorico.EnderecoPrincipal;
                var municipio = enderecoHistorico.Municipio;
                var uf = municipio.Uf;
                // The issuer's UF alone decides whether Pix identifier pairs are added to the
                // observations.
                if (uf.DeveGerarDadosPagamentoCarteiraDigitalObservacoesContribuinte())
                {
                    var observacoesPix = new List<IObsContItemFacade>();

                    var documentoFiscal = HelperObject.To<DocumentoFiscalEletronico>(Class);

                    var itensPagamentosTerminalPos = documentoFiscal?.ItensPagamentos.OfType<ItemPagamentoTerminalPos>();
                    if (itensPagamentosTerminalPos != null)
                    {
                        foreach (var itemPagamentoTerminalPos in itensPagamentosTerminalPos)
                        {
                            // Each POS transaction flagged as a digital wallet with a non-empty
                            // authorization code adds two entries: "tPix" with "0", then "idPix"
                            // with the code passed through LimparEspacos.
                            foreach (var itemPagamentoTransacao in itemPagamentoTerminalPos.PagamentosTransacoes.Where(y => y.IsCarteiraDigital && !HelperString.IsNullOrEmpty(y.CodigoAutorizacaoTransacao)))
                            {
                                observacoesPix.Add(ObsContItemFacadeFactory.Init().SetarCampo("tPix").SetarTexto("0").Criar());
                                observacoesPix.Add(ObsContItemFacadeFactory.Init().SetarCampo("idPix").SetarTexto(HelperString.LimparEspacos(itemPagamentoTransacao.CodigoAutorizacaoTransacao)).Criar());
                            }
                        }
                    }

                    var documentoPix = HelperObject.To<DocumentoFiscalEletronico>(Class);

                    var itensPagamentosCarteiraDigital = documentoPix?.ItensPagamentos.OfType<ItemPagamentoCarteiraDigital>();
                    if (itensPagamentosCarteiraDigital != null)
                    {
                        foreach (var itemPagamentoCarteiraDigital in itensPagamentosCarteiraDigital)
                        {
                            // Each wallet transaction with a non-empty EndToEndId adds the same
                            // "tPix"/"idPix" pair, using the EndToEndId unchanged.
                            foreach (var itemPagamentoTransacao in itemPagamentoCarteiraDigital.InformacoesTransacao.Where(y => !HelperString.IsNullOrEmpty(y.EndToEndId)))
                            {
                                observacoesPix.Add(ObsContItemFacadeFactory.Init().SetarCampo("tPix").SetarTexto("0").Criar());
                                observacoesPix.Add(ObsContItemFacadeFactory.Init().SetarCampo("idPix").SetarTexto(itemPagamentoTransacao.EndToEndId).Criar());
                            }
                        }
                    }

                    // Pix pairs go after all grouped payment lines and before TOTAL, keeping each
                    // tPix next to its idPix.
                    if (observacoesPix.Any())
                        observacoesContribuinte.AddRange(observacoesPix);
                }

                // TOTAL shows the rounded sum of the entered payment values, not the document
                // total, so it can exceed the total when there is change.
                observacoesContribuinte.Add(ObsContItemFacadeFactory.Init().SetarCampo("TOTAL R$").SetarTexto(valorTotal.ToString("n2", new CultureInfo("pt-BR"))).Criar());

                // A TROCO line is only added for a positive amount; zero or negative change adds
                // nothing.
                if (troco > decimal.Zero)
                {
                    observacoesContribuinte.Add(ObsContItemFacadeFactory.Init().SetarCampo("TROCO R$").SetarTexto(troco.ToString("n2", new CultureInfo("pt-BR"))).Criar());
                }
            }
            else
            {
                var descricaoPagamentoRecebimento = documentoClass.PagamentoRecebimento;

                // TotalBruto, not Total, is passed here. The returned items already carry Valor as
                // text, so it is set without formatting.
                var itensPagamento = descricaoPagamentoRecebimento.ObterDescricaoEspeciePagamentoValor(documentoClass.TotalBruto, documentoClass);

                var observacoesPagamentoRecebimento = itensPagamento.Select(itemPagamento => ObsContItemFacadeFactory.Init().SetarCampo(HelperString.RemoverAcentos(itemPagamento.Descricao, false) + " R$").SetarTexto(itemPagamento.Valor).Criar()).ToListEmptyWhenNull();
                observacoesContribuinte.AddRange(observacoesPagamentoRecebimento);
            }

            // Runs for both branches and wraps the whole list, even an empty one, into a single
            // ObsCont set on the additional-information factory.
            InfAdicFacadeFactory.SetarObservacoesContribuinte(ObsContFacadeFactory.Init().SetarObservacoesContribuinte(observacoesContribuinte).Criar());
        }

        #region Implementation of IStrategyFactory<out IDocumentoFiscalBaseFacade>

        /// <summary>
        /// Every factory's Criar is called here, so anything set on them after Instanciar and
        /// before this call is included. The QR and access-key URLs are set again with the same
        /// fields used in Instanciar.
        /// </summary>
        public override IDocumentoFiscalBaseFacade Obter()
        {
            return DocumentoFacadeFactory
                .SetarIdeFacade(IdeFacadeFactory.Criar())
                .SetarEmitFacade(EmitFacadeFactory.Criar())
                .SetarDestFacade(DestFacadeFactory.Criar())
                .SetarAutXmlFacade(AutXmlFacadeFactory.Criar())
                .SetarDetFacade(DetFacadeFactory.Criar())
                .SetarTotalFacade(TotalFacadeFactory.Criar())
                .SetarTranspFacade(TranspFacadeFactory.Criar())
                .SetarPagFacade(PagFacadeFactory.Criar())
                .SetarInfAdicFacade(InfAdicFacadeFactory.Criar())
                .SetarChaveAcesso(ChaveAcesso)
                .SetarInfRespTecFacade(InfRespTecFacadeFactory.Criar())
                .SetarUrlConsultaQrCode(UrlVisualizacaoQrCode)
                .SetarUrlConsultaChaveAcesso(UrlVisualizacaoChaveAcesso)
                .SetarIdentificadorCsc(Configuracao.IdentificadorCSC)
                .SetarCsc(Configuracao.CSC)
                .SetarGerarQRVersao3Nt2025001(Configuracao.GerarQRVersao3Nt2025001)
                .SetarInfIntermedFacade(InfIntermedFacadeFactory.Criar())
                .SetarEntregaFacade(EntregaFacadeFactory.Criar())
                .SetarCobrFacade(CobrFacadeFactory.Criar())
                .SetarExportaFacade(ExportaFacadeFactory.Criar())
                .SetarAgropecuarioFacade(AgropecuarioFacadeFactory.Criar())
                .Criar();
        }

        #endregion

        #endregion
    }
}
