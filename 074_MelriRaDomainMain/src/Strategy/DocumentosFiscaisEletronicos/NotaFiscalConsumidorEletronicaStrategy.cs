/*
 * Turns a NotaFiscalConsumidorEletronica aggregate, held in the inherited Class, into a fiscal
 * document facade. Instanciar checks the bound object's type, runs the base setup and then applies
 * consumer-specific settings to the inherited factories. Those settings cover identification,
 * emitter, document, transport and the contributor observation lines. The overrides narrow how the
 * recipient, its address and the payments are filled. Obter then calls Criar on every factory and
 * adds the QR-code configuration, so it depends on Instanciar having configured those factories
 * first.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting.CSharp;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.ValueObject.Nfe.ReceitaFederal.TabelasPafNt2014;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class NotaFiscalConsumidorEletronicaStrategy : NotaFiscalEletronicaBaseStrategy<NotaFiscalConsumidorEletronica>
    {
        /// <summary>
        /// Supplies the configured emission type and the CSC values read in Instanciar and Obter.
        /// </summary>
        private readonly Infrastructure.Crosscutting.Facade.Nfe.Configuracoes.IConfiguracaoFacade _configuracaoFacade;
        /// <summary>
        /// Passed unchanged to the document facade in Obter, together with _urlConsultaChaveAcesso.
        /// </summary>
        private readonly string _urlConsultaBaseQrCode;

        private readonly string _urlConsultaChaveAcesso;

        public override IStrategy<IDocumentoFiscalBaseFacade> Instanciar()
        {
            // The exact-type check rejects subclasses as well as null, and returning null tells
            // the caller this strategy does not apply.
            if (HelperObject.IsNull(Class) || !HelperObject.IsExactlyObject<NotaFiscalConsumidorEletronica>(Class))
                return null;

            // Runs the shared setup before the consumer-specific values below are applied to the
            // same factories.
            base.Instanciar();

            // The emission type becomes 9 when any history entry has situation code 14; otherwise
            // it comes from configuration.
            IdeFacadeFactory.SetarTipoNfe(false)
                .SetarTipoEmissao(Class.Historicos.Any(x => x.SituacaoMovimentacao.Codigo == 14) ? 9 : _configuracaoFacade.TipoEmissao)
                .SetarTipoNotaFiscal((int)ETipoNotaFiscal.Saida)
                .SetarIndicadorOperacaoConsumidor(1);//INDICADOR DE OPERACAO COM CONSUMIDOR FINAL

            EmitFacadeFactory.SetarTipoNfe(false);
            // Repeats the code-14 test so that the contingency justification and timestamp are set
            // only in the same case that forced emission type 9; the timestamp is the local clock
            // at build time.
            if (Class.Historicos.Any(x => x.SituacaoMovimentacao.Codigo == 14))
            {
                IdeFacadeFactory.SetarJustificativa("Documento emitido em contingência").SetarDataHoraContingencia(DateTime.Now);
            }

            DocumentoFacadeFactory.SetarTipoNfe(false);

            // The transport group always declares no freight, whatever the base setup chose.
            TranspFacadeFactory.SetarModalidadeFrete((int)EModalidadeFrete.SemFrete);

            // Runs last because it reads the payments, the totals and the company's state.
            SetarObservacoesContribuinte();

            return this;
        }

        protected override void SetarDestinatario()
        {
            // With an empty CpfCnpj the base recipient setup is skipped entirely. Otherwise the
            // recipient is always marked non-contributor with an empty IE, replacing whatever the
            // base assigned.
            if (!string.IsNullOrEmpty(Class.Pessoa.CpfCnpj))
            {
                base.SetarDestinatario();

                DestFacadeFactory.SetarIndicadorIeDestinatario(new NaoContribuinte().Codigo);

                DestFacadeFactory.SetarIe(string.Empty);
            }
        }

        protected override Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.IEnderDestFacade SetarEnderecoDestinatario()
        {
            // Returns null when the person or its main address is missing, and only then skips the
            // base address build.
            if (Class.Pessoa?.EnderecoPrincipal == null)
            {
                return null;
            }

            return base.SetarEnderecoDestinatario();
        }

        protected override void SetarPagamentos()
        {
            // Change and total are passed along so the shared payment routine can balance the
            // payment group.
            NotaFiscalConsumidorEletronica consumidorEletronica = Class.To<NotaFiscalConsumidorEletronica>();

            SetarPagamentosPorItensPagamentos(consumidorEletronica.ItensPagamentos, consumidorEletronica.Total, consumidorEletronica.Troco);
        }

        /// <summary>
        /// Builds the ordered observation list: each payment of any other kind, then grouped
        /// voucher, POS, card and digital-wallet lines, then optional Pix pairs, and finally TOTAL
        /// and TROCO.
        /// </summary>
        private void SetarObservacoesContribuinte()
        {
            NotaFiscalConsumidorEletronica notaFiscalConsumidorEletronica = Class.To<NotaFiscalConsumidorEletronica>();

            // A null payment list counts as empty, so valorTotal is 0.00.
            decimal valorTotal = notaFiscalConsumidorEletronica.ItensPagamentos.ToListEmptyWhenNull().Sum(c => c.ValorDigitado).ArredondarParaDuasCasasDecimais();
            decimal valorNota = notaFiscalConsumidorEletronica.Total.ArredondarParaDuasCasasDecimais();
            decimal diferenca = valorTotal - valorNota;

            // Example: typed payments of 50.00 and 30.00 give 80.00 against a total of 72.50, so
            // diferenca is 7.50. A stored Troco of 5.00 is then replaced by 7.50. When diferenca
            // is zero or negative, the stored Troco is kept.
            decimal trocoCalculo = diferenca > decimal.Zero && notaFiscalConsumidorEletronica.Troco != diferenca ? diferenca : notaFiscalConsumidorEletronica.Troco;

            // Every payment that is not a card, digital wallet, POS or voucher yields its own
            // line: the accent-stripped description plus " R$", with the value formatted n2 pt-BR,
            // so 1234.5 becomes "1.234,50".
            List<IObsContItemFacade> obsContItemFacades = Class.ItensPagamentos.Where(itemPagamento => !(itemPagamento is IItemPagamentoCartao) && !(itemPagamento is ItemPagamentoCarteiraDigital) && !(itemPagamento is ItemPagamentoTerminalPos) && !(itemPagamento is ItemPagamentoVale)).Select(itemPagamento => { return (IObsContItemFacade)FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo(HelperString.RemoverAcentos(itemPagamento.Descricao, false) + " R$").SetarTexto(itemPagamento.ValorDigitado.ToString("n2", new System.Globalization.CultureInfo("pt-BR"))).Criar(); }).ToListEmptyWhenNull();

            // Voucher details from all voucher payments are merged by description, giving one
            // summed line per distinct description.
            List<IObsContItemFacade> informacoesVales = Class.ItensPagamentos.OfType<ItemPagamentoVale>().SelectMany(itemPagamentoCartao => itemPagamentoCartao.InformacoesVales).GroupBy(informacaoVale => informacaoVale.Descricao).Select(groupCreditoDebito => { return (IObsContItemFacade)FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo(HelperString.RemoverAcentos(groupCreditoDebito.Key, false) + " R$").SetarTexto(groupCreditoDebito.Sum(x => x.Valor).ToString("n2", new System.Globalization.CultureInfo("pt-BR"))).Criar(); }).ToListEmptyWhenNull();
            if (informacoesVales.Any())
            {
                obsContItemFacades.AddRange(informacoesVales);
            }

            // POS transactions are grouped by DescricaoDanfe and Valor is summed. The " R$" suffix
            // is added only when the key is 17 characters or shorter, measured before accents are
            // removed, so a 20-character key has no suffix.
            List<IObsContItemFacade> infoAdcs = Class.ItensPagamentos.OfType<ItemPagamentoTerminalPos>().SelectMany(itemPagamentoCartao => itemPagamentoCartao.PagamentosTransacoes).GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe).Select(groupCreditoDebito => { return (IObsContItemFacade)FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo(groupCreditoDebito.Key.Length <= 17 ? HelperString.RemoverAcentos(groupCreditoDebito.Key, false) + " R$" : HelperString.RemoverAcentos(groupCreditoDebito.Key, false)).SetarTexto(groupCreditoDebito.Sum(x => x.Valor).ToString("n2", new System.Globalization.CultureInfo("pt-BR"))).Criar(); }).ToListEmptyWhenNull();
            if (infoAdcs.Any())
            {
                obsContItemFacades.AddRange(infoAdcs);
            }

            // Same grouping and suffix rule as the POS lines, but the card lines sum ValorTotal.
            List<IObsContItemFacade> informacoesCartoes = Class.ItensPagamentos.OfType<IItemPagamentoCartao>().SelectMany(itemPagamentoCartao => itemPagamentoCartao.InformacoesTransacaoRelatorio).GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe).Select(groupCreditoDebito => { return (IObsContItemFacade)FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo(groupCreditoDebito.Key.Length <= 17 ? HelperString.RemoverAcentos(groupCreditoDebito.Key, false) + " R$" : HelperString.RemoverAcentos(groupCreditoDebito.Key, false)).SetarTexto(groupCreditoDebito.Sum(x => x.ValorTotal).ToString("n2", new System.Globalization.CultureInfo("pt-BR"))).Criar(); }).ToListEmptyWhenNull();
            if (informacoesCartoes.Any())
            {
                obsContItemFacades.AddRange(informacoesCartoes);
            }

            // Digital-wallet transactions follow the same grouping and suffix rule, summing Valor.
            List<IObsContItemFacade> itensCarteiraDigitalObsContribuinte = Class.ItensPagamentos.OfType<ItemPagamentoCarteiraDigital>().SelectMany(itemPagamentoCarteiraDigital => itemPagamentoCarteiraDigital.InformacoesTransacao).GroupBy(informacaoTransacao => informacaoTransacao.DescricaoDanfe).Select(groupCreditoDebito => { return (IObsContItemFacade)FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo(groupCreditoDebito.Key.Length <= 17 ? HelperString.RemoverAcentos(groupCreditoDebito.Key, false) + " R$" : HelperString.RemoverAcentos(groupCreditoDebito.Key, false)).SetarTexto(groupCreditoDebito.Sum(x => x.Valor).ToString("n2", new System.Globalization.CultureInfo("pt-BR"))).Criar(); }).ToListEmptyWhenNull();
            if (itensCarteiraDigitalObsContribuinte.Any())
            {
                obsContItemFacades.AddRange(itensCarteiraDigitalObsContribuinte);
            }

            // Pix lines are added only when the company's state requires them. Each qualifying
            // transaction contributes two lines: "tPix" with "0", followed by "idPix".
            if (notaFiscalConsumidorEletronica.Empresa.EnderecoPrincipal.Municipio.Uf.DeveGerarDadosPagamentoCarteiraDigitalObservacoesContribuinte())
            {
                var itensCredito = new List<IObsContItemFacade>();

                foreach (var itemPagamentoCartao in Class.ItensPagamentos.OfType<ItemPagamentoTerminalPos>())
                {
                    // For POS payments, only digital-wallet transactions that have an
                    // authorization code qualify, and spaces are removed from the code used as
                    // idPix.
                    foreach (var pagamentoTransacao in itemPagamentoCartao.PagamentosTransacoes.Where(y => y.IsCarteiraDigital && !y.CodigoAutorizacaoTransacao.IsNullOrEmpty()))
                    {
                        itensCredito.Add(FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo("tPix").SetarTexto("0").Criar());
                        itensCredito.Add(FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo("idPix").SetarTexto(pagamentoTransacao.CodigoAutorizacaoTransacao.LimparEspacos()).Criar());
                    }
                }

                var itemPagamentos = this.Class.ItensPagamentos.OfType<ItemPagamentoCarteiraDigital>();

                foreach (var item in itemPagamentos)
                {
                    // For digital-wallet payments, the EndToEndId is used as idPix exactly as
                    // stored, and empty ones are skipped.
                    foreach (var informacaoTransacaoCarteiraDigital in item.InformacoesTransacao.Where(y => !y.EndToEndId.IsNullOrEmpty()))
                    {
                        itensCredito.Add(FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo("tPix").SetarTexto("0").Criar());
                        itensCredito.Add(FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo("idPix").SetarTexto(informacaoTransacaoCarteiraDigital.EndToEndId).Criar());
                    }
                }

                if (itensCredito.Any())
                {
                    obsContItemFacades.AddRange(itensCredito);
                }
            }

            // TOTAL shows the sum of typed payment values, not the invoice total, so it can exceed
            // the amount charged when change is due.
            obsContItemFacades.Add(FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo("TOTAL R$").SetarTexto(valorTotal.ToString("n2", new System.Globalization.CultureInfo("pt-BR"))).Criar());

            // A zero or negative change amount produces no TROCO line.
            if (trocoCalculo > decimal.Zero)
            {
                obsContItemFacades.Add(FluentFactory<ObsContItemFacadeFactory>.Init().SetarCampo("TROCO R$").SetarTexto(trocoCalculo.ToString("n2", new System.Globalization.CultureInfo("pt-BR"))).Criar());
            }

            // The whole ordered list is wrapped in a single observations object and handed to the
            // additional-information factory, which Obter later builds.
            InfAdicFacadeFactory.SetarObservacoesContribuinte(FluentFactory<ObsContFacadeFactory>
                .Init()
                .SetarObservacoesContribuinte(obsContItemFacades)
                .Criar());
        }


        /// <summary>
        /// Each factory's Criar runs here in this order, so changes made to the factories after
        /// Obter are not reflected in the returned document. CSC, its identifier and the QR version
        /// flag are read from configuration at this call.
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
                // QrCode
                .SetarCsc(_configuracaoFacade.CSC)
                .SetarGerarQRVersao3Nt2025001(_configuracaoFacade.GerarQRVersao3Nt2025001)
                .SetarIdentificadorCsc(_configuracaoFacade.IdentificadorCSC)
                .SetarUrlConsultaQrCode(_urlConsultaBaseQrCode)
                .SetarUrlConsultaChaveAcesso(_urlConsultaChaveAcesso)
                .SetarInfIntermedFacade(InfIntermedFacadeFactory.Criar())
                .Criar();
        }
    }
}
