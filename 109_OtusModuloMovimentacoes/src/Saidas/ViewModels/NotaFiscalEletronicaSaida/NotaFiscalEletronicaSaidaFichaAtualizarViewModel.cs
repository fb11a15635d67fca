/*
 * Drives the update screen for an existing outgoing electronic invoice. CriarFormulario wraps the
 * loaded MovimentacaoDto in a NotaFiscalEletronicaSaidaFormulario. A command turns that form into
 * a mirror report printed on a non-fiscal printer. Unlike the add screen, it adds no TEF or Shipay
 * handling on close.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Reports.EspelhoDocumentoFiscal;
using System.Windows.Input;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida
{
	public class NotaFiscalEletronicaSaidaFichaAtualizarViewModel : FichaAtualizarDocumentoFiscalEletronico<NotaFiscalEletronicaSaidaViewModel, INotaFiscalEletronicaSaidaModuleService>
	{
		private readonly IEventPublisher _eventPublisher;
		private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

		public NotaFiscalEletronicaSaidaFichaAtualizarViewModel(
			IWService service,
			IAutenticacaoService autenticacaoService,
			INotificacao notificacao,
			IEventPublisher eventPublisher,
			IBoletoProxyService boletoProxyService,
			IImpressoraNaoFiscalService impressoraNaoFiscalService) : base(service, autenticacaoService, notificacao, boletoProxyService)
		{
			_eventPublisher = eventPublisher;
			_impressoraNaoFiscalService = impressoraNaoFiscalService;

			// The preview command is always enabled, with no validity check on the form before
			// printing.
			ImprimirPreviewDocumentoFiscalEletronicoCommand = new DelegateCommand(ImprimirPreviewDocumentoFiscalEletronico, () => true);
		}

		private void ImprimirPreviewDocumentoFiscalEletronico()
		{
			try
			{
				LoaderProcessoService.MostrarLoader("Imprimindo preview...");

				// The form is converted straight to a MovimentacaoDto without a calculation step
				// first, so the report shows the form as it stands.
				var relatorioEspelhoDocumentoFiscal = new RelatorioEspelhoDocumentoFiscal(((IFormularioEntity)Formulario).ToDto<MovimentacaoDto>());

				_impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalDanfeNfe(relatorioEspelhoDocumentoFiscal);
			}
			catch (Exception ex)
			{
				// Any failure while building or printing the report is shown to the user, and the
				// loader is hidden in either case.
				HelperException.ShowLastException(ex);
			}
			finally
			{
				LoaderProcessoService.EsconderLoader();
			}
		}

		#region Sobrescrever

		protected override void CriarFormulario()
		{
			// Built with the same arguments as on the add screen, but the items are not renumbered
			// afterwards.
			Formulario = new NotaFiscalEletronicaSaidaFormulario(ViewModel.MovimentacaoDto, Service, AutenticacaoService,
				PesquisarProdutoServico, Navegar, NavegarView, _eventPublisher, this);
		}

		#endregion

		#region Commands

		public ICommand ImprimirPreviewDocumentoFiscalEletronicoCommand { get; set; }

		#endregion
	}
}
