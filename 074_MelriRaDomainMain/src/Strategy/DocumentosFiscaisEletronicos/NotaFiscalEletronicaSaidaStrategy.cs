/*
 * Builds the outgoing electronic invoice document from a NotaFiscalEletronicaSaida. Instanciar
 * first checks the source object, runs the base setup, then configures the document and
 * identification factories and fills the taxpayer observations with a payment summary. Obter then
 * calls Criar on every section factory and passes the results, with the configured URLs and CSC
 * data, into the document factory. Instanciar must run before Obter, because Obter reads the
 * factory state that Instanciar sets, including the observations passed to InfAdicFacadeFactory.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Ecf;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.Nfe;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    /// <summary>
    /// Strategy for outgoing invoices, working on the factories and Class inherited from
    /// NotaFiscalEletronicaBaseStrategy.
    /// </summary>
    public class NotaFiscalEletronicaSaidaStrategy : NotaFiscalEletronicaBaseStrategy<NotaFiscalEletronicaSaida>
    {
        /// <summary>
        /// Supplies the CSC identifier, the CSC and the QR version flag, which are read only in
        /// Obter.
        /// </summary>
        private readonly IConfiguracaoFacade _configuracao;
        /// <summary>
        /// Access-key lookup URL, passed to the document factory in both Instanciar and Obter.
        /// </summary>
        private readonly string _urlConsulta;
        /// <summary>
        /// QR code lookup URL, passed to the document factory in both Instanciar and Obter.
        /// </summary>
        private readonly string _urlConsultaNfce;

        /// <summary>
        /// Returns this when the source is accepted, so callers can chain into Obter. Returns null
        /// otherwise.
        /// </summary>
        public override IStrategy<IDocumentoFiscalBaseFacade> Instanciar()
        {
            // Rejects a null source and any object that fails the IsExactlyObject check for
            // NotaFiscalEletronicaSaida. Nothing is configured in that case.
            if (Class.IsNull() || !Class.IsExactlyObject<NotaFiscalEletronicaSaida>())
                return null;

            // The settings below are applied after the base setup, on the factories it exposes.
            base.Instanciar();

            DocumentoFacadeFactory
                        .SetarTipoNfe(true)
                        .SetarUrlConsultaQrCode(_urlConsultaNfce)
                        .SetarUrlConsultaChaveAcesso(_urlConsulta);             

            // Runs before the identification section is configured. Its only output goes to
            // InfAdicFacadeFactory.
            LogicaObservacoesContribuinte();

            IdeFacadeFactory
                .SetarDataHoraSaidaEntrada(ObterDataHoraSaidaEntrada())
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
        /// Turns the invoice's payments into field/text observation pairs. The order in which they
        /// are added is the order they are handed to the additional-information section.
        /// </summary>
        private void LogicaObservacoesContribuinte()
        {
            var notaFiscal = Class.To<NotaFiscalEletronica>();
            var itensPagamentos = notaFiscal.ItensPagamentos.ToListEmptyWhenNull();
            var observacoesContribuinte = new List<IObsContItemFacade>();

            // Rounded so that the change calculation compares two-decimal amounts.
            var valorTotal = notaFiscal.Total.ArredondarParaDuasCasasDecimais();

            // With no payment items, the lines come from PagamentoRecebimento, described by
            // species against TotalBruto. This branch adds no TOTAL or TROCO line.
            if (itensPagamentos.IsNull() || !itensPagamentos.Any())
            {
                observacoesContribuinte.AddRange(
                    notaFiscal.PagamentoRecebimento
                        .ObterDescricaoEspeciePagamentoValor(notaFiscal.TotalBruto, notaFiscal)
                        .Select(itemPagamento => FluentFactory<ObsContItemFacadeFactory>.Init()
                            .SetarCampo(itemPagamento.Descricao.RemoverAcentos() + " R$")
                            .SetarTexto(itemPagamento.Valor)
                            .Criar()).ToListEmptyWhenNull());
            }
            else
            {
                // Sums the typed amount of every payment item, including card, wallet, POS and
                // voucher items.
                var valorTotalPagamentos = itensPagamentos.Sum(x => x.ValorDigitado).ArredondarParaDuasCasasDecimais();
                var valorDiferenca = valorTotalPagamentos - valorTotal;

                #region Troco

                // Change is any overpayment over the rounded total, otherwise the invoice's own
                // Troco. Example: payments 100.00 and total 87.35 give a difference of 12.65,
                // which becomes the change. Payments of 87.35 give 0, so notaFiscal.Troco is used
                // instead.
                var valorTroco = valorDiferenca > decimal.Zero ? valorDiferenca : notaFiscal.Troco;

                #endregion

                // Payment types that have their own grouped summaries below are excluded here.
                // Every other item gets one line, formatted with pt-BR "n2", so 1234.5 becomes
                // "1.234,50".
                observacoesContribuinte.AddRange(
                    Class.To<DocumentoFiscalEletronico>()?.ItensPagamentos
                        .Where(itemPagamento => !(itemPagamento is IItemPagamentoCartao)
                                                && !(itemPagamento is ItemPagamentoCarteiraDigital)
                                                && !(itemPagamento is ItemPagamentoTerminalPos)
                                                && !(itemPagamento is ItemPagamentoVale))
                        .Select(itemPagamento => FluentFactory<ObsContItemFacadeFactory>.Init()
                            .SetarCampo(itemPagamento.Descricao.RemoverAcentos() + " R$")
                            .SetarTexto(itemPagamento.ValorDigitado.ToString("n2", new System.Globalization.CultureInfo("pt-BR")))
                            .Criar()).ToListEmptyWhenNull());

                #region PagamentoTransacao - Vales

                // Voucher details from all voucher items are merged by Descricao. For example, two
                // entries of 10.00 and 5.00 with the same description give one line of 15,00.
                observacoesContribuinte.AddRange(
                    Class.To<DocumentoFiscalEletronico>()?.ItensPagamentos
                        .OfType<ItemPagamentoVale>()
                        .SelectMany(itemPagamentoCartao => itemPagamentoCartao.InformacoesVales)
                        .GroupBy(informacaoVale => informacaoVale.Descricao)
                        .Select(groupCreditoDebito => FluentFactory<ObsContItemFacadeFactory>.Init()
                            .SetarCampo(groupCreditoDebito.Key.RemoverAcentos() + " R$")
                            .SetarTexto(groupCreditoDebito
                                .Sum(x => x.Valor)
                                .ToString("n2", new System.Globalization.CultureInfo("pt-BR")))
                            .Criar()).ToListEmptyWhenNull());

                #endregion

                #region PagamentoTransacao - Terminal POS

                // POS transactions are grouped by their DANFE description. The " R$" suffix is
                // added only when the key is at most 17 characters long. That length is measured
                // before accents are removed. Longer keys are used as they are.
                observacoesContribuinte.AddRange(
                    Class.To<DocumentoFiscalEletronico>()?.ItensPagamentos
                        .OfType<ItemPagamentoTerminalPos>()
                        .SelectMany(itemPagamentoCartao => itemPagamentoCartao.PagamentosTransacoes)
                        .GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe)
                        .Select(groupCreditoDebito => FluentFactory<ObsContItemFacadeFactory>.Init()
                            .SetarCampo((groupCreditoDebito.Key.Length <= 17 ? (groupCreditoDebito.Key.RemoverAcentos() + " R$") : groupCreditoDebito.Key.RemoverAcentos()))
                            .SetarTexto(groupCreditoDebito
                                .Sum(x => x.Valor)
                                .ToString("n2", new System.Globalization.CultureInfo("pt-BR")))
                            .Criar()).ToListEmptyWhenNull());

                #endregion

                #region PagamentoTransacao - Cartao Credito/Debito               

                // Card transactions come from InformacoesTransacaoRelatorio and are summed by
                // ValorTotal rather than Valor.
                observacoesContribuinte.AddRange(
                    Class.To<DocumentoFiscalEletronico>()?.ItensPagamentos
                        .OfType<IItemPagamentoCartao>()
                        .SelectMany(itemPagamentoCartao => itemPagamentoCartao.InformacoesTransacaoRelatorio)
                        .GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe)
                        .Select(groupCreditoDebito => FluentFactory<ObsContItemFacadeFactory>.Init()
                            .SetarCampo((groupCreditoDebito.Key.Length <= 17 ? (groupCreditoDebito.Key.RemoverAcentos() + " R$") : groupCreditoDebito.Key.RemoverAcentos()))
                            .SetarTexto(groupCreditoDebito
                                .Sum(x => x.ValorTotal)
                                .ToString("n2", new System.Globalization.CultureInfo("pt-BR")))
                            .Criar()).ToListEmptyWhenNull());

                #endregion

                #region PagamentoTransacao - Carteira Digital

                // Digital wallet transactions use the same grouping and the same 17-character
                // suffix rule as the POS lines.
                observacoesContribuinte.AddRange(
                    Class.To<DocumentoFiscalEletronico>()?.ItensPagamentos
                        .OfType<ItemPagamentoCarteiraDigital>()
                        .SelectMany(itemPagamentoCarteiraDigital => itemPagamentoCarteiraDigital.InformacoesTransacao)
                        .GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe)
                        .Select(groupCreditoDebito => FluentFactory<ObsContItemFacadeFactory>.Init()
                            .SetarCampo((groupCreditoDebito.Key.Length <= 17 ? (groupCreditoDebito.Key.RemoverAcentos() + " R$") : groupCreditoDebito.Key.RemoverAcentos()))
                            .SetarTexto(groupCreditoDebito
                                .Sum(x => x.Valor)
                                .ToString("n2", new System.Globalization.CultureInfo("pt-BR")))
                            .Criar()).ToListEmptyWhenNull());

                #endregion

                // The Pix identifier pairs are produced only for states that the UF of the
                // company's main address enables.
                if (notaFiscal.Empresa.EnderecoPrincipal.Municipio.Uf.DeveGerarDadosPagamentoCarteiraDigitalObservacoesContribuinte())
                {
                    // Collected separately so that the Pix pairs land after all payment summaries
                    // and before the TOTAL line.
                    var observacoesPix = new List<IObsContItemFacade>();

                    #region PagamentoTransacao - Pix Terminal POS

                    // POS items can carry Pix transactions, which are marked by IsCarteiraDigital.
                    var itensPagamentosTerminaisPos = Class.To<DocumentoFiscalEletronico>().ItensPagamentos.OfType<ItemPagamentoTerminalPos>();
                    foreach (var itemPagamentoCartao in itensPagamentosTerminaisPos)
                    {
                        // Only wallet transactions that have an authorization code produce an
                        // identifier.
                        var informacoesTransacao = from informacaoTransacao in itemPagamentoCartao.PagamentosTransacoes
                                                   where informacaoTransacao.IsCarteiraDigital &&
                                                           !informacaoTransacao.CodigoAutorizacaoTransacao.IsNullOrEmpty()
                                                   select informacaoTransacao;

                        foreach (var informacaoTransacao in informacoesTransacao)
                        {
                            // Each qualifying transaction adds two lines: idPix with the code
                            // after LimparEspacos, then tPix with the fixed text "0".
                            observacoesPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                .SetarCampo("idPix")
                                .SetarTexto(informacaoTransacao.CodigoAutorizacaoTransacao.LimparEspacos())
                                .Criar());

                            observacoesPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                .SetarCampo("tPix")
                                .SetarTexto("0")
                                .Criar());
                        }
                    }

                    #endregion

                    #region PagamentoTransacao - Pix Carteira Digital

                    // Wallet items use the EndToEndId as the Pix identifier instead of an
                    // authorization code.
                    var itensPagamentosCarteirasDigitais = Class.To<DocumentoFiscalEletronico>().ItensPagamentos.OfType<ItemPagamentoCarteiraDigital>();
                    foreach (var itemPagamentoCarteiraDigital in itensPagamentosCarteirasDigitais)
                    {
                        // Transactions without an EndToEndId are skipped.
                        var informacoesTransacao =
                            from informacaoTransacao in itemPagamentoCarteiraDigital.InformacoesTransacao
                            where !informacaoTransacao.EndToEndId.IsNullOrEmpty()
                            select informacaoTransacao;

                        foreach (var informacaoTransacao in informacoesTransacao)
                        {
                            observacoesPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                .SetarCampo("idPix")
                                .SetarTexto(informacaoTransacao.EndToEndId.LimparEspacos())
                                .Criar());

                            observacoesPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                .SetarCampo("tPix")
                                .SetarTexto("0")
                                .Criar());
                        }
                    }

                    #endregion

                    // When no transaction qualifies, nothing is added.
                    if (observacoesPix.Any())
                        observacoesContribuinte.AddRange(observacoesPix);
                }

                // TOTAL shows the sum of the typed payments, not the invoice total. With an
                // overpayment it therefore reads higher than the invoice value, by the change
                // amount.
                observacoesContribuinte.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                             .SetarCampo("TOTAL R$")
                                             .SetarTexto(valorTotalPagamentos.ToString("n2", new System.Globalization.CultureInfo("pt-BR")))
                                             .Criar());

                // The change line appears only for a positive amount. A zero or negative value
                // from either source leaves it out.
                if (valorTroco > decimal.Zero)
                    observacoesContribuinte.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                                    .SetarCampo("TROCO R$")
                                    .SetarTexto(valorTroco.ToString("n2", new System.Globalization.CultureInfo("pt-BR")))
                                    .Criar());
            }

            // All collected lines, in both branches, are wrapped in one observation facade and
            // stored in the additional-information factory. Obter's later
            // InfAdicFacadeFactory.Criar() picks them up there.
            InfAdicFacadeFactory
                     .SetarObservacoesContribuinte(
                            FluentFactory<ObsContFacadeFactory>.Init()
                                .SetarObservacoesContribuinte(observacoesContribuinte)
                                .Criar());
        }

        /// <summary>
        /// Each section factory's Criar runs here, so it reflects whatever Instanciar and the base
        /// setup configured beforehand. The URLs and CSC values are applied again together with the
        /// sections.
        /// </summary>
        public override IDocumentoFiscalBaseFacade Obter()
        {
            var xml = DocumentoFacadeFactory
                        .SetarIdeFacade(IdeFacadeFactory.Criar())
                        .SetarEmitFacade(EmitFacadeFactory.Criar())
                        .SetarDestFacade(DestFacadeFactory.Criar())
                        .SetarEntregaFacade(EntregaFacadeFactory.Criar())
                        .SetarAutXmlFacade(AutXmlFacadeFactory.Criar())
                        .SetarDetFacade(DetFacadeFactory.Criar())
                        .SetarTotalFacade(TotalFacadeFactory.Criar())
                        .SetarTranspFacade(TranspFacadeFactory.Criar())
                        .SetarPagFacade(PagFacadeFactory.Criar())
                        .SetarCobrFacade(CobrFacadeFactory.Criar())
                        .SetarInfAdicFacade(InfAdicFacadeFactory.Criar())                        
                        .SetarChaveAcesso(ChaveAcesso)
                        .SetarInfRespTecFacade(InfRespTecFacadeFactory.Criar())
                        .SetarRetiradaFacade(RetiradaFacadeFactory.Criar())
                        .SetarInfIntermedFacade(InfIntermedFacadeFactory.Criar())
                        .SetarAgropecuarioFacade(AgropecuarioFacadeFactory.Criar())
                        .SetarUrlConsultaQrCode(_urlConsultaNfce)
                        .SetarUrlConsultaChaveAcesso(_urlConsulta)
                        .SetarIdentificadorCsc(_configuracao.IdentificadorCSC)
                        .SetarCsc(_configuracao.CSC)
                        .SetarGerarQRVersao3Nt2025001(_configuracao.GerarQRVersao3Nt2025001)
                        .SetarInfIntermedFacade(InfIntermedFacadeFactory.Criar())
                        .Criar();

            // The returned object is the facade built by DocumentoFacadeFactory.Criar().
            return xml;
        }
    }
}
