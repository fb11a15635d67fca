/*
 * Payment item for species code 13 that counts an amount only after an authorization check. Criar,
 * ComSeletor and ComSessaoService each set their value here and return a new instance copying
 * Seletor, Valor and SessaoService. SomarValor obtains the authorization, attaches it to the pre
 * fiscal document when that panel exists, and then adds the amount through the base class.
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

    public class DocViewModel : ItemPagamentoViewModel, IDoc
    {
        /// <summary>
        /// Needed by SomarValor, which calls it without a null check, so ComSessaoService must come
        /// first.
        /// </summary>
        protected ISessaoService SessaoService;

        #region Methods
        public static DocViewModel Criar()
        {
            return new DocViewModel();
        }

        public DocViewModel ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;

            return new DocViewModel
            {
                Seletor = this.Seletor,
                Valor = this.Valor,
                SessaoService = this.SessaoService
            };
        }

        public DocViewModel ComSessaoService(ISessaoService sessaoService)
        {
            SessaoService = sessaoService;

            return new DocViewModel
            {
                Seletor = this.Seletor,
                Valor = this.Valor,
                SessaoService = sessaoService
            };
        }

        public override void SomarValor(decimal valor)
        {
            // The permission requested is PermitirVendaDepositoBancario; a null result returns
            // before anything is attached or added.
            var autotizacaoDto = SessaoService.VerificarPermissao<PontoDeVenda, PermitirVendaDepositoBancario>();

            if (autotizacaoDto == null)
                return;

            // The authorization is attached before base.SomarValor, so the document already holds
            // it when the amount is counted; a missing panel or pre document is skipped.
            Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autotizacaoDto);
            base.SomarValor(valor);
        }
        #endregion

        #region IProperties
        public override string Especie => $"[ S ] {Descricao}";
        protected Seletor<IPainel> Seletor { get; set; }
        public override EspeciePagamento EspeciePagamento => EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(13);
        public override int EspeciePagamentoPosicionar => 13;
        /// <summary>
        /// Derived from EspeciePagamento, so it always matches species code 13.
        /// </summary>
        public override string Descricao => EspeciePagamento.Descricao;
        #endregion
    }
}
