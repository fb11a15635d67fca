/*
 * Builds the electronic invoice document facade for a NotaFiscalEletronicaSaidaSuframa by filling
 * factories inherited from the base strategy. Instanciar rejects any other class, runs the base
 * setup and then sets document, identification and additional-information values.
 * PreencherObservacoesContribuinte turns the payment data into taxpayer observation lines, grouped
 * by payment kind, with optional Pix pairs and total and change lines. Obter then asks each
 * factory to create its part and joins the parts into one document. Instanciar has to run before
 * Obter, because Obter only reads what the factories already hold.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class NotaFiscalEletronicaSaidaSuframaStrategy : NotaFiscalEletronicaBaseStrategy<NotaFiscalEletronicaSaidaSuframa>
    {
        /// <summary>
        /// Supplies the CSC identifier, the CSC and the QR version flag that Obter copies onto the
        /// document.
        /// </summary>
        private readonly IConfiguracaoFacade _configuracaoFacade;
        /// <summary>
        /// Consultation URLs written to the document factory twice: once in Instanciar and again in
        /// Obter.
        /// </summary>
        private readonly string _urlConsultaQrCode;
        private readonly string _urlConsultaChaveAcesso;

        /// <summary>
        /// Returns null when Class is null or is not exactly this note type, so a subtype is
        /// refused as well; otherwise it configures the shared factories and returns this strategy.
        /// </summary>
        public override IStrategy<IDocumentoFiscalBaseFacade> Instanciar()
        {
            if (Class.IsNull() || !Class.IsExactlyObject<NotaFiscalEletronicaSaidaSuframa>())
                return null;

            // The base setup runs before the setters below, so the values set here are the last
            // ones written to the shared factories.
            base.Instanciar();

            DocumentoFacadeFactory.SetarTipoNfe(true)
                                  .SetarUrlConsultaQrCode(_urlConsultaQrCode)
                                  .SetarUrlConsultaChaveAcesso(_urlConsultaChaveAcesso);

            // Observations are built from the note's payment items before the identification
            // fields are set; this call only writes to the additional-information factory.
            PreencherObservacoesContribuinte();

            IdeFacadeFactory.SetarDataHoraSaidaEntrada(ObterDataHoraSaidaEntrada())
                            .SetarTipoNfe(true)
                            .SetarTipoNotaFiscal(1)
                            .SetarVendaOrgaoGovernamental(Class.VendaOrgaoGovernamental)
                            .SetarOrgaoGovernamental(Class.OrgaoGovernamental)
                            .SetarPercentualReducaoAliquota(Class.PercentualReducaoAliquota)
                            .SetarTipoOperacaoEnteGovernamental(Class.TipoOperacaoEnteGovernamental)
                            .SetarChaveAcessoDocumentoAnteriorGovernamental(Class.ChaveAcessoDocumentoAnteriorGovernamental)
                            .SetarIndicadorLocalOperacao(Class.IndicadorLocalOperacao?.Codigo ?? 0)
                            .SetarDataPrevisaoEntrega(Class.DataPrevisaoEntrega);

            return this;
        }

        /// <summary>
        /// Has two paths. With no payment items, it lists the receipt payment descriptions computed
        /// from TotalBruto. Otherwise it writes one line per payment kind, then optional Pix pairs,
        /// then TOTAL and, when there is change, TROCO.
        /// </summary>
        private void PreencherObservacoesContribuinte()
        {
            var nfe = Class.To<NotaFiscalEletronica>();
            // The IsNull check below stays as a guard, so both a null and an empty payment list
            // lead to the receipt-description path.
            var itensPagamentos = nfe.ItensPagamentos.ToListEmptyWhenNull();
            var observacoesContribuinte = new List<IObsContItemFacade>();

            // The note total is rounded to two decimals so that it can be compared with the
            // rounded payment sum when change is worked out.
            var totalNota = HelperDecimal.ArredondarParaDuasCasasDecimais(nfe.Total);

            if (itensPagamentos.IsNull() || !itensPagamentos.Any())
            {
                // This path uses TotalBruto, not Total, and passes each Valor through as already
                // formatted text.
                var pagamentosRecebimento = nfe.PagamentoRecebimento.ObterDescricaoEspeciePagamentoValor(nfe.TotalBruto, nfe)
                                               .Select(itemPagamento => FluentFactory<ObsContItemFacadeFactory>.Init()
                                                                                                              .SetarCampo(itemPagamento.Descricao.RemoverAcentos(false) + " R$")
                                                                                                              .SetarTexto(itemPagamento.Valor)
                                                                                                              .Criar())
                                               .ToListEmptyWhenNull();

                observacoesContribuinte.AddRange(pagamentosRecebimento);
            }
            else
            {
                var totalItensPagamento = HelperDecimal.ArredondarParaDuasCasasDecimais(itensPagamentos.Sum(a => a.ValorDigitado));
                var diferencaPagamento = totalItensPagamento - totalNota;
                // Change is the overpayment when that is positive and differs from Troco. For
                // example, payments of 100.00 on a total of 87.50 give 12.50, which is used even
                // if Troco holds 10.00. With no overpayment, Troco is used as it is.
                var valorTroco = diferencaPagamento > 0 && nfe.Troco != diferencaPagamento ? diferencaPagamento : nfe.Troco;

                // Only the plain payment kinds are listed here; wallet, voucher, POS terminal and
                // card payments each get their own grouped block below. Values use the pt-BR n2
                // format, so 1234.5 becomes "1.234,50".
                var pagamento = itensPagamentos.Where(itemPagamento => !(itemPagamento is ItemPagamentoCarteiraDigital) &&
                                                                        !(itemPagamento is ItemPagamentoVale) &&
                                                                        !(itemPagamento is ItemPagamentoTerminalPos) &&
                                                                        !(itemPagamento is IItemPagamentoCartao)).Select(itemPagamento =>
                                      FluentFactory<ObsContItemFacadeFactory>.Init()
                                                                              .SetarCampo(itemPagamento.Descricao.RemoverAcentos(false) + " R$")
                                                                              .SetarTexto(itemPagamento.ValorDigitado.ToString("n2", new CultureInfo("pt-BR")))
                                                                              .Criar()).ToListEmptyWhenNull();

                observacoesContribuinte.AddRange(pagamento);

                // Voucher entries from every voucher payment are flattened and grouped by
                // description, so two vouchers that share a description give one line with their
                // Valor summed.
                var pagamentoVale = itensPagamentos.OfType<ItemPagamentoVale>().SelectMany(itemPagamentoCartao => itemPagamentoCartao.InformacoesVales).GroupBy(informacaoVale => informacaoVale.Descricao).Select(groupCreditoDebito =>
                FluentFactory<ObsContItemFacadeFactory>.Init()
                                                       .SetarCampo(groupCreditoDebito.Key.RemoverAcentos(false) + " R$")
                                                       .SetarTexto(groupCreditoDebito.Sum(x => x.Valor).ToString("n2", new CultureInfo("pt-BR")))
                                                       .Criar()).ToListEmptyWhenNull();

                observacoesContribuinte.AddRange(pagamentoVale);

                // POS transactions are grouped by DescricaoDanfe. A key of up to 17 characters
                // gets " R$" appended, for example "CREDITO" becomes "CREDITO R$", while a longer
                // key is used without the suffix.
                var groupPagamentoTerminalPos = itensPagamentos.OfType<ItemPagamentoTerminalPos>().SelectMany(itemPagamentoCartao => itemPagamentoCartao.PagamentosTransacoes)
                                                  .GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe).Select(groupCreditoDebito =>
                                                   FluentFactory<ObsContItemFacadeFactory>.Init()
                                                                                          .SetarCampo(groupCreditoDebito.Key.Length <= 17 ? groupCreditoDebito.Key.RemoverAcentos(false) + " R$" : groupCreditoDebito.Key.RemoverAcentos(false))
                                                                                          .SetarTexto(groupCreditoDebito.Sum(x => x.Valor).ToString("n2", new CultureInfo("pt-BR")))
                                                                                          .Criar()).ToListEmptyWhenNull();

                observacoesContribuinte.AddRange(groupPagamentoTerminalPos);

                // Card transactions are grouped the same way as POS ones but summed from
                // ValorTotal, not Valor.
                var groupPagamentoCartao = itensPagamentos.OfType<IItemPagamentoCartao>().SelectMany(itemPagamentoCartao => itemPagamentoCartao.InformacoesTransacaoRelatorio).GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe).Select(groupCreditoDebito =>
                                     FluentFactory<ObsContItemFacadeFactory>.Init()
                                                                             .SetarCampo(groupCreditoDebito.Key.Length <= 17 ? groupCreditoDebito.Key.RemoverAcentos(false) + " R$" : groupCreditoDebito.Key.RemoverAcentos(false))
                                                                             .SetarTexto(groupCreditoDebito.Sum(x => x.ValorTotal).ToString("n2", new CultureInfo("pt-BR")))
                                                                             .Criar()).ToListEmptyWhenNull();

                observacoesContribuinte.AddRange(groupPagamentoCartao);

                // Digital wallet transactions are grouped by DescricaoDanfe and summed from Valor,
                // using the same 17-character suffix rule.
                var pagamentoDigital = itensPagamentos.OfType<ItemPagamentoCarteiraDigital>().SelectMany(itemPagamentoCarteiraDigital => itemPagamentoCarteiraDigital.InformacoesTransacao).GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe).Select(groupCreditoDebito =>
                FluentFactory<ObsContItemFacadeFactory>.Init()
                                                       .SetarCampo(groupCreditoDebito.Key.Length <= 17 ? groupCreditoDebito.Key.RemoverAcentos(false) + " R$" : groupCreditoDebito.Key.RemoverAcentos(false))
                                                       .SetarTexto(groupCreditoDebito.Sum(x => x.Valor).ToString("n2", new CultureInfo("pt-BR")))
                                                       .Criar()).ToListEmptyWhenNull();

                observacoesContribuinte.AddRange(pagamentoDigital);

                // Pix identification pairs are added only when the state of the company's
                // main-address municipality asks for them.
                if (nfe.Empresa.EnderecoPrincipal.Municipio.Uf.DeveGerarDadosPagamentoCarteiraDigitalObservacoesContribuinte())
                {
                    var observacoesPix = new List<IObsContItemFacade>();

                    // Only POS transactions marked as a digital wallet and carrying an
                    // authorization code count; each one adds a tPix "0" line followed by an idPix
                    // line holding the code with spaces removed.
                    foreach (var pagamentoTransacao in itensPagamentos.OfType<ItemPagamentoTerminalPos>()
                                                                      .SelectMany(a => a.PagamentosTransacoes)
                                                                      .Where(y => y.IsCarteiraDigital && !y.CodigoAutorizacaoTransacao.IsNullOrEmpty()))
                    {
                        observacoesPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                                                                  .SetarCampo("tPix")
                                                                                  .SetarTexto("0")
                                                                                  .Criar());

                        observacoesPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                                                                  .SetarCampo("idPix")
                                                                                  .SetarTexto(pagamentoTransacao.CodigoAutorizacaoTransacao.LimparEspacos())
                                                                                  .Criar());
                    }

                    // Each wallet transaction with a non-empty EndToEndId adds the same tPix/idPix
                    // pair, with that id used unchanged.
                    foreach (var informacaoTransacao in itensPagamentos.OfType<ItemPagamentoCarteiraDigital>()
                                                                       .SelectMany(a => a.InformacoesTransacao)
                                                                       .Where(y => !y.EndToEndId.IsNullOrEmpty()))
                    {
                        observacoesPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                                                                  .SetarCampo("tPix")
                                                                                  .SetarTexto("0")
                                                                                  .Criar());

                        observacoesPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                                                                  .SetarCampo("idPix")
                                                                                  .SetarTexto(informacaoTransacao.EndToEndId)
                                                                                  .Criar());
                    }

                    // The Pix pairs are appended after all grouped payment lines and before TOTAL,
                    // keeping each tPix directly ahead of its idPix.
                    if (observacoesPix.Any())
                        observacoesContribuinte.AddRange(observacoesPix);
                }

                // TOTAL shows the sum of the payment amounts, not the note total, so an
                // overpayment appears in full here.
                observacoesContribuinte.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                                                                   .SetarCampo("TOTAL R$")
                                                                                   .SetarTexto(totalItensPagamento.ToString("n2", new CultureInfo("pt-BR")))
                                                                                   .Criar());

                // A zero or negative change value adds no TROCO line.
                if (valorTroco > 0)
                {
                    observacoesContribuinte.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                                                                       .SetarCampo("TROCO R$")
                                                                                       .SetarTexto(valorTroco.ToString("n2", new CultureInfo("pt-BR")))
                                                                                       .Criar());
                }
            }

            // The list is wrapped and stored even when it is empty, for example when the receipt
            // path returns no descriptions.
            InfAdicFacadeFactory.SetarObservacoesContribuinte(FluentFactory<ObsContFacadeFactory>.Init()
                                                                                                 .SetarObservacoesContribuinte(observacoesContribuinte)
                                                                                                 .Criar());
        }

        /// <summary>
        /// Collects the parts from every factory filled by the base setup and by Instanciar, then
        /// adds the access key, the URLs, the CSC data and the QR version flag. It must be called
        /// after Instanciar has run.
        /// </summary>
        public override IDocumentoFiscalBaseFacade Obter()
        {
            return DocumentoFacadeFactory.SetarIdeFacade(IdeFacadeFactory.Criar())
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
                                         .SetarUrlConsultaQrCode(_urlConsultaQrCode)
                                         .SetarUrlConsultaChaveAcesso(_urlConsultaChaveAcesso)
                                         .SetarIdentificadorCsc(_configuracaoFacade.IdentificadorCSC)
                                         .SetarCsc(_configuracaoFacade.CSC)
                                         .SetarGerarQRVersao3Nt2025001(_configuracaoFacade.GerarQRVersao3Nt2025001)
                                         .SetarInfIntermedFacade(InfIntermedFacadeFactory.Criar())
                                         .SetarEntregaFacade(EntregaFacadeFactory.Criar())
                                         .SetarCobrFacade(CobrFacadeFactory.Criar())
                                         .SetarAgropecuarioFacade(AgropecuarioFacadeFactory.Criar())
                                         .Criar();
        }
    }
}
