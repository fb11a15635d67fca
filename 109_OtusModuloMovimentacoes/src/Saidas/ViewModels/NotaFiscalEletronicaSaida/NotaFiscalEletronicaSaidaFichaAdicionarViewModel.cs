/*
 * Drives the add screen for an outgoing electronic invoice. It builds a
 * NotaFiscalEletronicaSaidaFormulario and exposes a command that prints a mirror report of the
 * document on a non-fiscal printer. On close it cancels TEF card transactions of a payment that is
 * not being recorded. FecharView saves the Shipay payment IDs received so far. Dispose later
 * reverses those IDs plus any still on the form, at most once, and only while DtoAtualizado is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos;
using Otus.Modulo.Movimentacoes.Reports.EspelhoDocumentoFiscal;
using Prism.Regions;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida
{
	public class NotaFiscalEletronicaSaidaFichaAdicionarViewModel : FichaAdicionarDocumentoFiscalEletronico<NotaFiscalEletronicaSaidaViewModel, INotaFiscalEletronicaSaidaModuleService>
	{
		private readonly IEventPublisher _eventPublisher;
		private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

		public NotaFiscalEletronicaSaidaFichaAdicionarViewModel(
			IWService service,
			IAutenticacaoService autenticacaoService,
			INotificacao notificacao,
			IEventPublisher eventPublisher,
			IBoletoProxyService boletoProxyService,
			IImpressoraNaoFiscalService impressoraNaoFiscalService) : base(service, autenticacaoService, notificacao, boletoProxyService)
		{
			_eventPublisher = eventPublisher;
			_impressoraNaoFiscalService = impressoraNaoFiscalService;

			ImprimirPreviewDocumentoFiscalEletronicoCommand = new DelegateCommand(ImprimirPreviewDocumentoFiscalEletronico, PodeImprimirPreviewDocumentoFiscalEletronico);
		}

		/// <summary>
		/// Enables the preview only when a form exists and reports itself valid, so a null form
		/// disables the command instead of throwing.
		/// </summary>
		private bool PodeImprimirPreviewDocumentoFiscalEletronico()
		{
			return Formulario != null && Formulario.Valido;
		}

		private void ImprimirPreviewDocumentoFiscalEletronico()
		{
			try
			{
				LoaderProcessoService.MostrarLoader("Imprimindo preview...");

				// Runs the form's movement calculation first, so the DTO built on the next line
				// reflects it. The null-conditional skips it when the form is not a
				// NotaFiscalEletronicaSaidaFormulario.
				HelperObject.To<NotaFiscalEletronicaSaidaFormulario>(Formulario)?.OnObterMovimentacaoCalculada();

				var relatorioEspelhoDocumentoFiscal = new RelatorioEspelhoDocumentoFiscal(((IFormularioEntity)Formulario).ToDto<MovimentacaoDto>());

				_impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalDanfeNfe(relatorioEspelhoDocumentoFiscal);
			}
			catch (Exception ex)
			{
				HelperException.ShowLastException(ex);
			}
			finally
			{
				LoaderProcessoService.EsconderLoader();
			}
		}

		public override void FecharView()
		{
			try
			{
				LoaderProcessoService.MostrarLoader("Fechando...");
				// Captured before the base close so that EstornarPagamentosShipayNaoGravados,
				// called from Dispose, still has these IDs. A missing form or payment yields an
				// empty list.
				_idsPagamentoShipay = ObterIdsPagamentoShipay();

				// The explicit comparison with false matters: for a form of another type the
				// null-conditional yields null, and null == false is false, so TEF cancellation is
				// skipped. It also runs only while the payment is not being recorded.
				if (HelperObject.To<NotaFiscalEletronicaSaidaFormulario>(Formulario)?.Pagamento.Gravando == false)
				{
					var especiesUsadas = HelperObject.To<NotaFiscalEletronicaSaidaFormulario>(Formulario)?.Pagamento?.Parcelas?.Itens?
						.Select(x => x.Especies).ToListEmptyWhenNull();

					if (especiesUsadas != null)
					{
						if (especiesUsadas.Any(x => x.TefConfigurado))
						{
							// Only TEF-configured species whose selected item code is 2, 26 or 24
							// are cancelled, each with its own call and dialog.
							foreach (var valor in especiesUsadas.Where(x => x.TefConfigurado &&
								(x.ItemSelecionado.Codigo.Equals(2) || x.ItemSelecionado.Codigo.Equals(26) || x.ItemSelecionado.Codigo.Equals(24))))
							{
								// Network and authorization code come from InformacoesTransacao
								// when it is exactly a CartaoDto, otherwise from
								// TransacaoCarteiraDigital, with today's date and the species
								// value. A false result from Cnc shows the failure message and
								// true shows the success one.
								DialogoFactory.MostrarDialogoConfirma(!DadosSistema.ObterTefService().Cnc(HelperObject.IsExactlyObject<CartaoDto>(valor.InformacoesTransacao) ?
									valor.InformacoesTransacao.Rede : valor.TransacaoCarteiraDigital.Rede,
									HelperObject.IsExactlyObject<CartaoDto>(valor.InformacoesTransacao) ? valor.InformacoesTransacao.CodigoAutorizacaoTransacao :
									valor.TransacaoCarteiraDigital.CodigoAutorizacaoTransacao, DateTime.Today, valor.Valor, true) ?
									"Não foi possível cancelar a transação de TEF." : "Transação de TEF cancelada com sucesso.", false, System.Windows.HorizontalAlignment.Center);
							}
						}
					}
				}

				// An invalid form closes without the confirmation prompt.
				if (!Formulario.Valido)
					DisableConfirmOnClose();

				base.FecharView();
			}
			catch (Exception ex)
			{
				// If anything throws before base.FecharView, the view stays open; the error is
				// shown and focus returns to it.
				HelperException.ShowLastException(ex);
				RecuperarFoco();
			}
			finally
			{
				LoaderProcessoService.EsconderLoader();
			}
		}

		private IList<string> _idsPagamentoShipay;
		/// <summary>
		/// Makes the Shipay reversal run at most once per instance, even if Dispose is called
		/// again.
		/// </summary>
		private bool _estornoShipayVerificado;

		private IList<string> ObterIdsPagamentoShipay()
		{
			return HelperObject.To<NotaFiscalEletronicaSaidaFormulario>(Formulario)?.Pagamento?.IdsPagamentoShipayRecebidos
				?? new List<string>();
		}

		private void EstornarPagamentosShipayNaoGravados()
		{
			if (_estornoShipayVerificado)
				return;

			_estornoShipayVerificado = true;

			// A non-null DtoAtualizado leaves the payments untouched.
			if (HelperObject.IsNull(DtoAtualizado))
			{
				var shipayService = DadosSistema.ObterShipayService();
				// Without a service nothing is reversed, and the flag set above prevents any
				// retry.
				if (shipayService != null)
				{
					// A null captured list counts as empty. The IDs saved at close and those now
					// on the form are concatenated as they are.
					var idsPagamento = (_idsPagamentoShipay ?? new List<string>()).Concat(ObterIdsPagamentoShipay());
					shipayService.EstornarPagamentos(idsPagamento);
				}
			}
		}

		#region Sobrescrever

		public override void Dispose()
		{
			// Runs before base.Dispose, while ObterIdsPagamentoShipay can still read Formulario.
			EstornarPagamentosShipayNaoGravados();
			base.Dispose();
		}

		protected override void CriarFormulario()
		{
			// The form receives this view model and the navigation and search delegates it needs
			// to call back.
			Formulario = new NotaFiscalEletronicaSaidaFormulario(ViewModel.MovimentacaoDto, Service, AutenticacaoService,
				PesquisarProdutoServico, Navegar, NavegarView, _eventPublisher, this);

			// After creation, the tab whose view model is an ItensMovimentacaoSaidaViewModel has
			// its items numbered. Each null-conditional step skips this when a tab or view model
			// is missing.
			HelperObject.To<NotaFiscalEletronicaSaidaFormulario>(Formulario)?.Abas?.FirstOrDefault(x => x.ViewModel is ItensMovimentacaoSaidaViewModel)?.ViewModel?.To<ItensMovimentacaoSaidaViewModel>()?.NumerarItens();
		}

		#endregion

		#region Commands

		public ICommand ImprimirPreviewDocumentoFiscalEletronicoCommand { get; set; }

		#endregion
	}
}
