/*
 * Handles deferred (installment) payments at the point of sale, espécie 29. SomarValor runs a
 * gated sequence: it requires a permission for deferred sales, makes sure a registered customer is
 * on the fiscal document, and checks that customer's credit limit, asking for a second permission
 * to exceed it. It then opens the installment panel. Only when that panel is confirmed are its
 * installments copied into the totalization panel and the amount credited; any refusal or
 * cancellation returns with nothing added.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class PagamentoPosteriorViewModel : ItemPagamentoViewModel, IPagamentoPosterior
    {
        #region Services

        protected ISessaoService SessaoService;

        #endregion Services

        #region Builder

        /// <summary>
        /// Cria uma view model de pagamento posterior
        /// </summary>
        /// <returns>View model de prazo</returns>
        public static PagamentoPosteriorViewModel Criar() => new PagamentoPosteriorViewModel();

        /// <summary>
        /// Like the other builders, it stores the value on this instance and returns a new copy
        /// carrying Seletor, Valor and SessaoService; the returned object is the one to keep.
        /// </summary>
        public PagamentoPosteriorViewModel ComValor(decimal valor)
        {
            Valor = valor;
            return new PagamentoPosteriorViewModel
            {
                Seletor = Seletor,
                Valor = Valor,
                SessaoService = SessaoService
            };
        }

        public PagamentoPosteriorViewModel ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            return new PagamentoPosteriorViewModel
            {
                Seletor = seletor,
                Valor = Valor,
                SessaoService = SessaoService
            };
        }

        public PagamentoPosteriorViewModel ComSessaoService(ISessaoService sessaoService)
        {
            SessaoService = sessaoService;
            return new PagamentoPosteriorViewModel
            {
                Seletor = Seletor,
                Valor = Valor,
                SessaoService = SessaoService
            };
        }

        #endregion Builder

        #region Regras

        /// <summary>
        /// Parcelas a prazo
        /// </summary>
        /// <param name="valor">Valor a ser parcelado</param>
        public override void SomarValor(decimal valor)
        {
            // A zero amount returns before any permission prompt.
            if (valor == 0)
                return;

            var autorizacaoPagamentoPrazo = SessaoService.VerificarPermissao<PontoDeVenda, PermitirVendaPrazo>();
            // A null authorization means the permission was not granted, so the payment stops
            // here.
            if (autorizacaoPagamentoPrazo.IsNull())
                return;

            // The granted authorization is attached to the pre-document; the null-conditional
            // chain skips this when the panel or pre-document is missing.
            Seletor.Get<PainelDocumentoFiscal>()?
                .PreDocumentoFiscal?
                .AdicionarAutorizacao(autorizacaoPagamentoPrazo);

            // Assegura o Consumidor
            if (Seletor.Get<PainelDocumentoFiscal>().Consumidor.IsNull()
                || Seletor.Get<PainelDocumentoFiscal>().Consumidor.Pessoa.Is<Consumidor>())
            {
                // Runs when there is no consumer or the current one's Pessoa is of type
                // Consumidor, and replaces it with the consumer held by the pre-document, so the
                // limit check below reads that customer.
                Seletor.Get<PainelDocumentoFiscal>()
                    .IndicarConsumidor(Seletor.Get<PainelDocumentoFiscal>()
                                              .PreDocumentoFiscal
                                              .Consumidor);
            }

            // Assegura o limite de crédito
            if (!Seletor.Get<PainelDocumentoFiscal>().Consumidor.PossuiLimiteDeCreditoDisponivel(valor))
            {
                // Builds a two-line alert with the credit limit and the remaining balance, each
                // formatted by FormatarCampoValor(2).
                var alertaMensagem = $"Limite: {Seletor.Get<PainelDocumentoFiscal>().Consumidor.LimiteDeCredito.FormatarCampoValor(2)}{Environment.NewLine}"
                                        + $"Saldo: {Seletor.Get<PainelDocumentoFiscal>().Consumidor.SaldoLimiteDeCredito.FormatarCampoValor(2)}";

                // Any dialog result other than OK cancels the payment.
                if (DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(alertaMensagem, "Situação 2. Verifique!") != MessageBoxResult.OK)
                    return;

                // Caso queira realizar a venda acima do limite, exigir uma senha
                var autorizacaoVendaAcimaLimite = SessaoService.VerificarPermissao<PontoDeVenda, PermitirUltrapassarLimiteCredito>();
                // Going over the limit needs its own permission; without it the payment stops, and
                // with it the authorization is attached like the first one.
                if (autorizacaoVendaAcimaLimite.IsNull())
                    return;

                Seletor.Get<PainelDocumentoFiscal>()?
                    .PreDocumentoFiscal?
                    .AdicionarAutorizacao(autorizacaoVendaAcimaLimite);
            }

            // Seta o valor para o painel de parcelamento
            Seletor.Get<PainelParcelamento>().SetarValorParcelamento(valor);

            // Seta o vencimento da primeira parcela para o dia seguinte do vencimento
            Seletor.Get<PainelParcelamento>().SetarVencimentoParaDiaSeguinte();

            // Seleciona o painel de parcelamento
            Seletor.Selecionar<PainelParcelamento, PainelTotalizacaoEmissorBase>();

            // Pego os painéis para fazer os acertos e evitar escrita repetida no código
            var painelEmissorDocumentoFiscal = Seletor.Get<PainelTotalizacaoEmissorBase>();
            var painelParcelamento = Seletor.Get<PainelParcelamento>();

            // If the installment panel was not confirmed, the deferred installments under code 29
            // are cleared and nothing is credited.
            if (!painelParcelamento.Confirmado)
            {
                painelEmissorDocumentoFiscal
                    .LimparParcelasPrazo(29);
                return;
            }

            // Limpa as parcelas
            painelEmissorDocumentoFiscal
                .LimparParcelasPrazo(29);

            // The installments were cleared just before this loop, so repeating the payment
            // replaces them instead of adding duplicates; each panel item becomes a ParcelaPrazo
            // tagged with code 29, so two items of 50 give two entries of 50 with their own order
            // and due dates.
            foreach (var parcela in painelParcelamento.Parcelas.Valor.Itens)
            {
                painelEmissorDocumentoFiscal
                    .AdicionarParcela(ParcelaPrazo
                        .Criar()
                        .ComReferencia(parcela.Referencia)
                        .ComOrdem(parcela.Ordem)
                        .ComVencimento(parcela.Vencimento)
                        .ComConta(parcela.ContaSelecionada.Conta)
                        .ComValor(parcela.Valor)
                        .ComTaxaJuro(parcela.TaxaJuro)
                        .ComGerarBoleto(parcela.GerarBoleto)
                        .ComObservacao(parcela.Observacao)
                        .ComCodigoEspeciePagamento(29));
            }

            // The value is credited only after the installments are in place, with Zerar running
            // first.
            Zerar();
            base.SomarValor(valor);
        }

        #endregion Regras

        #region SAT

        /// <summary>
        /// SAT code 5 here, while the espécie lookup and the list position below both use 29.
        /// </summary>
        public override int CodigoSat => 5;

        #endregion SAT

        #region Ambiente

        protected Seletor<IPainel> Seletor { get; set; }

        public override string Especie => $"[ B ] {Descricao}";

        #endregion Ambiente

        #region SAT

        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(29);

        public override int EspeciePagamentoPosicionar => 29;

        #endregion SAT
    }
}
