/*
 * Turns a sale held in Class into the fiscal document facade. Instanciar runs only when
 * HelperObject accepts Class as a NotaFiscalEletronicaSaidaConsignacao. It then configures the
 * inherited document and identification factories and builds the taxpayer observation lines that
 * summarise payments. Obter then calls Criar on every inherited factory and combines the results
 * into one document. Instanciar must therefore run before Obter, because Obter reads factory state
 * that Instanciar fills in.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    /// <summary>
    /// Specialises the base strategy for NotaFiscalEletronicaSaidaConsignacao, using the Class
    /// instance and the factories that the base type exposes.
    /// </summary>
    public class NotaFiscalEletronicaSaidaConsignacaoStrategy : NotaFiscalEletronicaBaseStrategy<NotaFiscalEletronicaSaidaConsignacao>
    {
        /// <summary>
        /// Supplies the CSC identifier, the CSC and the QR version flag, which Obter passes to the
        /// document factory.
        /// </summary>
        private readonly IConfiguracaoFacade _configuracaoFacade;
        /// <summary>
        /// The same URL is given to DocumentoFacadeFactory twice, once in Instanciar and again in
        /// Obter.
        /// </summary>
        private readonly string _urlConsultaQrCode;
        private readonly string _urlConsultaChaveAcesso;
        /// <summary>
        /// Returns null when Class is null or is not accepted as the exact type. Otherwise it
        /// returns this, so callers can chain into Obter.
        /// </summary>
        public override IStrategy<IDocumentoFiscalBaseFacade> Instanciar()
        {
            if (HelperObject.IsNull(Class) || !HelperObject.IsExactlyObject<NotaFiscalEletronicaSaidaConsignacao>(Class))
                return null;

            // The shared base setup runs before the settings below, so the values set here are
            // applied after whatever the base configures.
            base.Instanciar();

            DocumentoFacadeFactory
                .SetarTipoNfe(true)
                .SetarUrlConsultaQrCode(_urlConsultaQrCode)
                .SetarUrlConsultaChaveAcesso(_urlConsultaChaveAcesso);

            // Writes only into InfAdicFacadeFactory, so it does not depend on the identification
            // settings that follow.
            CriarFacadesRelatorio();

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
        /// Builds the observation list in one of two ways. With no payment items, it uses
        /// descriptions derived from PagamentoRecebimento. Otherwise it writes per-type payment
        /// lines, optional Pix pairs, a TOTAL line and an optional TROCO line.
        /// </summary>
        private void CriarFacadesRelatorio()
        {
            var nfe = HelperObject.To<NotaFiscalEletronica>(Class);
            var itensPagamento = nfe.ItensPagamentos.ToListEmptyWhenNull();
            List<IObsContItemFacade> obsContItens = new List<IObsContItemFacade>();

            // Rounded to two decimals so that the comparison with the summed payment values below
            // is made at cent precision.
            decimal totalAPagar = nfe.Total.ArredondarParaDuasCasasDecimais();

            if (HelperObject.IsNull(itensPagamento) || !itensPagamento.Any())
            {
                // Each described payment becomes a field of "description R$", with its Valor used
                // as the text. No TOTAL or TROCO line is added in this branch.
                var formasPagamentosEspeciePagamento = nfe.PagamentoRecebimento.ObterDescricaoEspeciePagamentoValor(nfe.TotalBruto, nfe)
                    .Select(itemPagamento => FluentFactory<ObsContItemFacadeFactory>.Init()
                        .SetarCampo(itemPagamento.Descricao.RemoverAcentos(false) + " R$")
                        .SetarTexto(itemPagamento.Valor).Criar())
                    .ToListEmptyWhenNull();

                obsContItens.AddRange(formasPagamentosEspeciePagamento);
            }
            else
            {
                // Change is derived from what was typed. For example, 50.00 + 30.00 typed against
                // a total of 75.50 gives diferenca 4.50. If nfe.Troco differs, 4.50 is used; if
                // diferenca is 0 or negative, nfe.Troco is kept.
                decimal total = itensPagamento.Sum(itemPagamento => itemPagamento.ValorDigitado).ArredondarParaDuasCasasDecimais();
                decimal diferenca = total - totalAPagar;
                decimal troco = diferenca > 0 && nfe.Troco != diferenca ? diferenca : nfe.Troco;

                // Anything that is not a card, digital wallet, POS terminal or voucher payment
                // gets its own line without grouping. ValorDigitado is shown in pt-BR "n2" format,
                // so 1234.5 appears as "1.234,50".
                var itensDinheiro = HelperObject.To<DocumentoFiscalEletronico>(Class)?.ItensPagamentos
                    .Where(itemPagamento => !(itemPagamento is IItemPagamentoCartao)
                        && !(itemPagamento is ItemPagamentoCarteiraDigital)
                        && !(itemPagamento is ItemPagamentoTerminalPos)
                        && !(itemPagamento is ItemPagamentoVale))
                    .Select(itemPagamento => FluentFactory<ObsContItemFacadeFactory>.Init()
                        .SetarCampo(itemPagamento.Descricao.RemoverAcentos(false) + " R$")
                        .SetarTexto(itemPagamento.ValorDigitado.ToString("n2", new CultureInfo("pt-BR"))).Criar())
                    .ToListEmptyWhenNull();

                obsContItens.AddRange(itensDinheiro);

                // Voucher details from all voucher payments are grouped by description, and each
                // group becomes one line with its values summed.
                var itensVales = HelperObject.To<DocumentoFiscalEletronico>(Class)?.ItensPagamentos
                    .OfType<ItemPagamentoVale>()
                    .SelectMany(itemPagamentoVale => itemPagamentoVale.InformacoesVales)
                    .GroupBy(informacaoVale => informacaoVale.Descricao)
                    .Select(groupCreditoDebito => FluentFactory<ObsContItemFacadeFactory>.Init()
                        .SetarCampo(groupCreditoDebito.Key.RemoverAcentos(false) + " R$")
                        .SetarTexto(groupCreditoDebito.Sum(x => x.Valor).ToString("n2", new CultureInfo("pt-BR"))).Criar())
                    .ToListEmptyWhenNull();

                obsContItens.AddRange(itensVales);

                // POS transactions are grouped by DescricaoDanfe. " R$" is appended only when the
                // key has 17 characters or fewer, so a 20-character description appears without
                // the suffix.
                var itensTerminalPos = HelperObject.To<DocumentoFiscalEletronico>(Class)?.ItensPagamentos
                    .OfType<ItemPagamentoTerminalPos>()
                    .SelectMany(itemPagamentoTerminalPos => itemPagamentoTerminalPos.PagamentosTransacoes)
                    .GroupBy(pagamentoTransacao => pagamentoTransacao.DescricaoDanfe)
                    .Select(groupCreditoDebito => FluentFactory<ObsContItemFacadeFactory>.Init()
                        .SetarCampo(groupCreditoDebito.Key.Length <= 17
                            ? groupCreditoDebito.Key.RemoverAcentos(false) + " R$"
                            : groupCreditoDebito.Key.RemoverAcentos(false))
                        .SetarTexto(groupCreditoDebito.Sum(x => x.Valor).ToString("n2", new CultureInfo("pt-BR"))).Criar())
                    .ToListEmptyWhenNull();

                obsContItens.AddRange(itensTerminalPos);

                // Card lines follow the same grouping and suffix rule, but they sum ValorTotal
                // instead of Valor.
                var itensCartao = HelperObject.To<DocumentoFiscalEletronico>(Class)?.ItensPagamentos
                    .OfType<IItemPagamentoCartao>()
                    .SelectMany(itemPagamentoCartao => itemPagamentoCartao.InformacoesTransacaoRelatorio)
                    .GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe)
                    .Select(groupCreditoDebito => FluentFactory<ObsContItemFacadeFactory>.Init()
                        .SetarCampo(groupCreditoDebito.Key.Length <= 17
                            ? groupCreditoDebito.Key.RemoverAcentos(false) + " R$"
                            : groupCreditoDebito.Key.RemoverAcentos(false))
                        .SetarTexto(groupCreditoDebito.Sum(x => x.ValorTotal).ToString("n2", new CultureInfo("pt-BR"))).Criar())
                    .ToListEmptyWhenNull();

                obsContItens.AddRange(itensCartao);

                // Digital wallet transactions are grouped by DescricaoDanfe, using the same
                // 17-character suffix rule and summing Valor.
                var itensCarteiraDigital = HelperObject.To<DocumentoFiscalEletronico>(Class)?.ItensPagamentos
                    .OfType<ItemPagamentoCarteiraDigital>()
                    .SelectMany(itemPagamentoCarteiraDigital => itemPagamentoCarteiraDigital.InformacoesTransacao)
                    .GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe)
                    .Select(groupCreditoDebito => FluentFactory<ObsContItemFacadeFactory>.Init()
                        .SetarCampo(groupCreditoDebito.Key.Length <= 17
                            ? groupCreditoDebito.Key.RemoverAcentos(false) + " R$"
                            : groupCreditoDebito.Key.RemoverAcentos(false))
                        .SetarTexto(groupCreditoDebito.Sum(x => x.Valor).ToString("n2", new CultureInfo("pt-BR"))).Criar())
                    .ToListEmptyWhenNull();

                obsContItens.AddRange(itensCarteiraDigital);

                // Pix identification lines are added only when the state of the company's main
                // address calls for them.
                if (nfe.Empresa.EnderecoPrincipal.Municipio.Uf.DeveGerarDadosPagamentoCarteiraDigitalObservacoesContribuinte())
                {
                    var obsContItensPix = new List<IObsContItemFacade>();

                    // Each qualifying transaction yields a pair of lines: "tPix" with text "0",
                    // followed by "idPix" with the identifier.
                    var itensPagamentosTerminalPOS = HelperObject.To<DocumentoFiscalEletronico>(Class)?.ItensPagamentos.OfType<ItemPagamentoTerminalPos>();
                    foreach (var itemPagamentoCartao in itensPagamentosTerminalPOS)
                    {
                        // A POS transaction qualifies only when it is flagged as a digital wallet
                        // payment and has an authorization code. Spaces are removed from the code
                        // before it is used as the idPix.
                        foreach (var pagamentoTransacao in itemPagamentoCartao.PagamentosTransacoes.Where(x => x.IsCarteiraDigital && !x.CodigoAutorizacaoTransacao.IsNullOrEmpty()))
                        {
                            obsContItensPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo("tPix").SetarTexto("0").Criar());
                            obsContItensPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo("idPix").SetarTexto(pagamentoTransacao.CodigoAutorizacaoTransacao.LimparEspacos()).Criar());
                        }
                    }
                    var itensPagamentosCarteiraDigital = HelperObject.To<DocumentoFiscalEletronico>(Class)?.ItensPagamentos.OfType<ItemPagamentoCarteiraDigital>();
                    foreach (var itemPagamentoCarteiraDigital in itensPagamentosCarteiraDigital)
                    {
                        // Wallet transactions qualify only when they carry an EndToEndId, which is
                        // used as it stands.
                        foreach (var informacaoTransacao in itemPagamentoCarteiraDigital.InformacoesTransacao.Where(x => !x.EndToEndId.IsNullOrEmpty()))
                        {
                            obsContItensPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo("tPix").SetarTexto("0").Criar());
                            obsContItensPix.Add(FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo("idPix").SetarTexto(informacaoTransacao.EndToEndId).Criar());
                        }
                    }

                    if (obsContItensPix.Any())
                        obsContItens.AddRange(obsContItensPix);
                }

                // The TOTAL line shows the rounded sum of the typed values, not nfe.Total. These
                // differ whenever change was given.
                obsContItens.Add(FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo("TOTAL R$").SetarTexto(total.ToString("n2", new CultureInfo("pt-BR"))).Criar());

                // The TROCO line is added only when the change is positive.
                if (troco > 0)
                    obsContItens.Add(FluentFactory<ObsContItemFacadeFactory>.Init()
                        .SetarCampo("TROCO R$")
                        .SetarTexto(troco.ToString("n2", new CultureInfo("pt-BR")))
                        .Criar());
            }

            // Both branches end here. The collected lines, possibly none, become the taxpayer
            // observations of the additional information group.
            InfAdicFacadeFactory.SetarObservacoesContribuinte(FluentFactory<ObsContFacadeFactory>.Init().SetarObservacoesContribuinte(obsContItens).Criar());
        }

        /// <summary>
        /// Calls Criar on each factory at this point, so the result reflects the factory state left
        /// by Instanciar and any later changes. The CSC data and the QR version flag come from
        /// _configuracaoFacade.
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
