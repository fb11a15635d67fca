/*
 * Hosts the other-information screen of a segmentation type and wires its form to settle-screen
 * navigation. When navigation brings a TiposSegmentacaoOutrasInformacoesReferencia and no view
 * model exists yet, this class loads the data and builds the view model and form itself. Otherwise
 * the base class handles the parameters. In both cases, any ParcelasQuitadas value is then handed
 * to the form.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.TiposSegmentacao.ViewModels.OutrasInformacoes
{
	public class TiposSegmentacaoOutrasInformacoesFichaViewModel : OutrasInformacoesFichaBase<TipoSegmentacaoOutrasInformacoesDto, TiposSegmentacaoOutrasInformacoesViewModel, TiposSegmentacaoOutrasInformacoesFormulario>
	{
		private readonly IWService _service;
		private readonly ISessao _sessao;
		public TiposSegmentacaoOutrasInformacoesFichaViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService, ISessao sessao) : base(service, impressaoRelatorioService)
		{
			_service = service;
			_sessao = sessao;
		}
		private void NavegarFichaQuitar(string viewQuitar, IEnumerable<PagamentoRecebimentoDto> parcelas)
		{
			// Passed to the form as the settle callback. The chosen installments travel as the
			// Parcelas navigation parameter, and the navigation result is ignored.
			Navegar(viewQuitar, result => { }, new NavigationParameters { { "Parcelas", parcelas } });
		}

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var referencia = navigationParameters["TiposSegmentacaoOutrasInformacoesReferencia"] as string;
            if (referencia.IsNotNull() && ViewModel.IsNull())
            {
                // Blocks on .Result until the service returns, so the load is synchronous on the
                // caller's thread and a faulted call throws here.
                var dto = _service.Canal<ITipoSegmentacaoOutrasInformacoesModuleService, Task<TipoSegmentacaoOutrasInformacoesDto>>(x => x.ObterOutrasInformacoes(referencia)).Result;
                ViewModel = new TiposSegmentacaoOutrasInformacoesViewModel(dto, dto.TipoSegmentacao);
                CriarFormulario();
            }
            else
            {
                base.OnParametroInformado(sender, navigationParameters);
            }
            var parcelasQuitadas = navigationParameters["ParcelasQuitadas"] as IEnumerable<PagamentoRecebimentoDto>;
            // The as cast yields null when the parameter has another type. The null-conditional
            // call skips the form when To<> yields null.
            Formulario.To<TiposSegmentacaoOutrasInformacoesFormulario>()?.OnParcelasQuitadas(parcelasQuitadas);

            DisableConfirmOnClose();
        }

        protected override void CriarFormulario()
		{
			Formulario = new TiposSegmentacaoOutrasInformacoesFormulario(ViewModel, Service, NavegarFichaQuitar, _sessao);
		}
	}
}
