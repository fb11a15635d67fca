/*
 * Records a credit-sale payment split into instalments. SomarValor checks, in turn, for a non-zero
 * amount, the credit-sale permission, a registered client and the client's available credit. Going
 * over the credit limit needs an OK on the dialog plus a second permission. Each refusal returns
 * before anything is counted, and a missing or generic consumer throws. SomarValor then feeds the
 * instalment panel and brings it forward. If the operator confirmed, it rewrites the totalization
 * panel's prazo instalments before counting the amount.
 */
using System;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MongoDB.Bson;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class PrazoViewModel : ItemPagamentoViewModel, IPrazo
    {
        #region Static

        public static PrazoViewModel Criar()
        {
            return new PrazoViewModel();
        }

        #endregion

        #region Métodos para ViewModel

        public PrazoViewModel ComValor(decimal valor)
        {
            Valor = valor;
            return new PrazoViewModel { Seletor = Seletor, Valor = Valor, SessaoService = SessaoService };
        }

        public PrazoViewModel ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            return new PrazoViewModel { Seletor = seletor, Valor = Valor, SessaoService = SessaoService };
        }

        public PrazoViewModel ComSessaoService(ISessaoService sessaoService)
        {
            SessaoService = sessaoService;
            return new PrazoViewModel { Seletor = Seletor, Valor = Valor, SessaoService = SessaoService };
        }

        #endregion

        #region Métodos

        public override void SomarValor(decimal valor)
        {
            // A zero amount returns before any permission prompt.
            if (valor == 0) { return; }

            var autorizacao = SessaoService.VerificarPermissao<PontoDeVenda, PermitirVendaPrazo>();
            if (autorizacao == null) { return; }

            Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacao);

            // A person of the generic Consumidor type counts as unregistered, the same as no
            // consumer at all.
            if (Seletor.Get<PainelDocumentoFiscal>().Consumidor.IsNull() ||
                Seletor.Get<PainelDocumentoFiscal>().Consumidor.Pessoa.Is<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Consumidor>())
                throw new Exception("Para finalizar o documento na espécie Prazo o cliente deve estar cadastrado!");
            // Over the limit, the dialog shows the limit and the balance, and anything but OK
            // cancels. An OK still needs the PermitirUltrapassarLimiteCredito permission, whose
            // authorization is attached like the first one.
            if (!Seletor.Get<PainelDocumentoFiscal>().Consumidor.PossuiLimiteDeCreditoDisponivel(valor))
            {
                var mensagem = $"Limite: {Seletor.Get<PainelDocumentoFiscal>().Consumidor.LimiteDeCredito.FormatarCampoValor(2, 0, false)}{Environment.NewLine}" +
                               $"Saldo: {Seletor.Get<PainelDocumentoFiscal>().Consumidor.SaldoLimiteDeCredito.FormatarCampoValor(2, 0, false)}";
                var dialogResult =
                    DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(mensagem, "Situação 2. Verifique!");
                if (dialogResult != System.Windows.MessageBoxResult.OK)
                {
                    return;
                }
                var autorizacaoLimiteCredito = SessaoService.VerificarPermissao<PontoDeVenda, PermitirUltrapassarLimiteCredito>();
                if (autorizacaoLimiteCredito == null) { return; }
                Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacaoLimiteCredito);
            }

            Seletor.Get<PainelParcelamento>().SetarValorParcelamento(valor);
            // A client without a payment-form reference, or a consumer whose person has no
            // Cliente, gets ObjectId.Empty.
            Seletor.Get<PainelParcelamento>().SetarFormaPagamento(Seletor.Get<PainelDocumentoFiscal>().Consumidor.Pessoa.Cliente?.FormaPagamentoReferencia ?? ObjectId.Empty);

            Seletor.Selecionar<PainelParcelamento, PainelTotalizacaoEmissorBase>();
            var painelTotalizacao = Seletor.Get<PainelTotalizacaoEmissorBase>();

            var painelParcelamento = Seletor.Get<PainelParcelamento>();

            // A cancelled instalment entry still clears the prazo instalments already on the
            // totalization panel, and nothing is counted.
            if (!painelParcelamento.Confirmado)
            {
                //Caso NÃO posso confirmar a operação
                painelTotalizacao.LimparParcelasPrazo(3); //3 = (Prazo)
                return;
            }
            //Caso posso confirmar a operação
            //Limpo e adiciono as mota a prazo
            painelTotalizacao.LimparParcelasPrazo(3); //3 = (Prazo)
            // Each panel instalment becomes one ParcelaPrazo copying reference, order, due date,
            // selected account, amount, interest, boleto flag and note, tagged with species 3.
            // Clearing first keeps repeated confirmations from adding duplicates.
            foreach (var parcela in painelParcelamento.Parcelas.Valor.Itens)
            {
                painelTotalizacao.AdicionarParcela(ParcelaPrazo.Criar()
                    .ComReferencia(parcela.Referencia)
                    .ComOrdem(parcela.Ordem)
                    .ComVencimento(parcela.Vencimento)
                    .ComConta(parcela.ContaSelecionada.Conta)
                    .ComValor(parcela.Valor)
                    .ComTaxaJuro(parcela.TaxaJuro)
                    .ComGerarBoleto(parcela.GerarBoleto)
                    .ComObservacao(parcela.Observacao)
                    .ComCodigoEspeciePagamento(3));
            }
            //Reseto meus itens e adiciono o valor informado
            Zerar();
            base.SomarValor(valor);
        }

        #endregion

        public override int CodigoSat => 5;
        #region EstruturaMVVM

        protected Seletor<IPainel> Seletor { get; set; }
        public override string Especie => $"[ P ] {Descricao}";
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(3);
        public override int EspeciePagamentoPosicionar => 3;
        /// <summary>
        /// Used by SomarValor for both permission checks without a null check, so it must be set
        /// first.
        /// </summary>
        protected ISessaoService SessaoService;

        #endregion
    }
}
