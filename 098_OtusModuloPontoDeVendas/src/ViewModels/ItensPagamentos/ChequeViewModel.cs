/*
 * Records a cheque payment. SomarValor first requires the cheque-sale permission from the session
 * and stops without adding anything when it is refused. The returned authorization is attached to
 * the pre-document. SomarValor then passes the amount to the cheque panel and brings that panel
 * forward. Afterwards it counts either the amount or zero, depending on whether cheque data exists
 * and what the operator answers. Each With-method sets one field here and returns a new instance
 * carrying selector, value and session service.
 */
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class ChequeViewModel : ItemPagamentoViewModel, ICheque
    {
        #region Static

        public static ChequeViewModel Criar()
        {
            return new ChequeViewModel();
        }

        #endregion

        #region Métodos para ViewModel

        public ChequeViewModel ComValor(decimal valor)
        {
            Valor = valor;
            return new ChequeViewModel { Seletor = Seletor, Valor = Valor, SessaoService = SessaoService };
        }

        public ChequeViewModel ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            return new ChequeViewModel { Seletor = Seletor, Valor = Valor, SessaoService = SessaoService };
        }

        public ChequeViewModel ComSessaoService(ISessaoService sessaoService)
        {
            SessaoService = sessaoService;
            return new ChequeViewModel { Seletor = Seletor, Valor = Valor, SessaoService = SessaoService };
        }

        #endregion

        #region Métodos

        public override void SomarValor(decimal valor)
        {
            var autorizacao = SessaoService.VerificarPermissao<PontoDeVenda, PermitirVendaCheque>();
            if (autorizacao == null) { return; }

            Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacao);

            Seletor.Get<PainelCheque>().SetarValorCheque(valor);
            Seletor.Selecionar<PainelCheque, PainelTotalizacaoEmissorBase>();
            // When no cheque data was filled in, the operator decides: No counts zero and Yes
            // counts the full amount. When cheque data exists, the amount is counted without
            // asking.
            if (Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.Cheque.IsNull())
            {
                var mensagem = $"Finalizar em 'Cheque' mesmo sem o preenchimento dos dados?";
                var dialogResult = DialogoFactory.MostrarDialogoSimNao(mensagem);
                if (dialogResult != MessageBoxResult.Yes)
                {
                    base.SomarValor(0);
                }
                else
                {
                    base.SomarValor(valor);
                }
            }
            else
            {
                base.SomarValor(valor);
            }
        }

        #endregion

        /// <summary>
        /// Value reported as CodigoSat for this species, overriding the base.
        /// </summary>
        public override int CodigoSat => 2;
        #region EstruturaMVVM

        protected Seletor<IPainel> Seletor { get; set; }
        public override string Especie => $"[ C ] {Descricao}";
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(4);
        public override int EspeciePagamentoPosicionar => 4;
        /// <summary>
        /// Must be set through ComSessaoService before SomarValor, which calls it without a null
        /// check.
        /// </summary>
        protected ISessaoService SessaoService;

        #endregion
    }
}
