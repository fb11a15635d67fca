/*
 * Records a bank-deposit payment. SomarValor asks the session for the deposit-sale permission and
 * stops without counting when it is refused. Otherwise it attaches the authorization to the
 * pre-document when one exists, then counts the amount through the base class. The two
 * With-methods set the selector or the session service here and return a new instance carrying
 * selector, value and session service.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    public class TedViewModel : ItemPagamentoViewModel, ITed
    {
        #region Static

        public static TedViewModel Criar()
        {
            return new TedViewModel();
        }

        #endregion

        #region Métodos para ViewModel

        public TedViewModel ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            return new TedViewModel { Seletor = Seletor, Valor = Valor, SessaoService = SessaoService };
        }

        public TedViewModel ComSessaoService(ISessaoService sessaoService)
        {
            SessaoService = sessaoService;
            return new TedViewModel { Seletor = Seletor, Valor = Valor, SessaoService = sessaoService };
        }

        #endregion

        #region Métodos

        public override void SomarValor(decimal valor)
        {
            var autorizacao = SessaoService.VerificarPermissao<PontoDeVenda, PermitirVendaDepositoBancario>();
            if (autorizacao == null) { return; }

            // The authorization is attached before counting. The ?. chain skips it when the panel
            // or pre-document is missing, and the amount is still counted.
            Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacao);
            base.SomarValor(valor);
        }

        #endregion

        #region EstruturaMVVM

        public override string Especie => $"[ A ] {Descricao}";
        protected Seletor<IPainel> Seletor { get; set; }
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(14);
        public override int EspeciePagamentoPosicionar => 14;
        /// <summary>
        /// The label comes from the looked-up species description rather than the base Descricao.
        /// </summary>
        public override string Descricao => EspeciePagamento.Descricao;
        protected ISessaoService SessaoService;
        #endregion
    }
}
