/*
 * Payment item for species code 11 that counts an amount only after an authorization is obtained.
 * Criar, ComSeletor and ComSessaoService build it fluently. Each step sets its value on this
 * instance and returns a new one copying Seletor, Valor and SessaoService, so chained calls keep
 * earlier settings. SomarValor asks SessaoService for the PermitirVendaDepositoBancario
 * authorization, attaches it to the pre fiscal document and only then adds the amount.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos
{
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Right;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
    using EspeciePagamentoValueObjectService = MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos.EspeciePagamentoValueObjectService;

    public class DepositoBancarioViewModel : ItemPagamentoViewModel, IDepositoBancario
    {
        /// <summary>
        /// Must be set through ComSessaoService before SomarValor, which calls it without a null
        /// check.
        /// </summary>
        protected ISessaoService SessaoService;

        #region Methods
        public static DepositoBancarioViewModel Criar()
        {
            return new DepositoBancarioViewModel();
        }

        public DepositoBancarioViewModel ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;

            return new DepositoBancarioViewModel
            {
                Seletor = this.Seletor,
                Valor = this.Valor,
                SessaoService = this.SessaoService
            };
        }

        public DepositoBancarioViewModel ComSessaoService(ISessaoService sessaoService)
        {
            SessaoService = sessaoService;

            return new DepositoBancarioViewModel
            {
                Seletor = this.Seletor,
                Valor = this.Valor,
                SessaoService = sessaoService
            };
        }

        public override void SomarValor(decimal valor)
        {
            var autotizacaoDto = SessaoService.VerificarPermissao<PontoDeVenda, PermitirVendaDepositoBancario>();

            // A null result returns early, so nothing is attached and the amount is not added.
            if (autotizacaoDto == null)
                return;

            // Seletor itself must be set, but if the panel or its pre document is missing, the
            // null-conditional operators skip the attachment and the amount is still added.
            Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autotizacaoDto);

            base.SomarValor(valor);
        }
        #endregion

        #region IProperties
        public override string Especie => $"[ E ] {Descricao}";
        /// <summary>
        /// Set only through ComSeletor and the object initializers above.
        /// </summary>
        protected Seletor<IPainel> Seletor { get; set; }
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(11);
        public override int EspeciePagamentoPosicionar => 11;
        /// <summary>
        /// Reads the description of species code 11 directly, the same species that
        /// EspeciePagamento returns.
        /// </summary>
        public override string Descricao => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(11).Descricao;
        #endregion
    }
}
