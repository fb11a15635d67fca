/*
 * Loads the returned-products history from the IMendes API for the logged company and exposes it
 * as a list of ProdutoDevolvidoViewModel rows. Consultar first reads the company record through
 * the given service and checks client status with a GET. It then POSTs a history request keyed by
 * the same CpfCnpj and rebuilds Lista from prodDevolvidos. A loader is shown for the whole call
 * and hidden in finally, and any failure, including a failed status, ends as a displayed
 * exception. Each row receives the same API service so it can later run its own correction flow.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.HistoricoAcesso;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using HistoricoAcesso = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.HistoricoAcesso.HistoricoAcesso;
using ProdutoDevolvido = Otus.Modulo.ConsultasProdutoIMendes.ViewModels.ProdutoDevolvido;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
	public class ConsultarHistoricoAcessoViewModel : ViewModelDtoBase<HistoricoAcesso>
	{
		private readonly ApiIMendesService _apiIMendesService;

		/// <summary>
		/// Starts with a null dto; HistoricoAcesso and Lista are filled only by Consultar.
		/// </summary>
		public ConsultarHistoricoAcessoViewModel(ApiIMendesService apiIMendesService) : base( (HistoricoAcesso) null )
		{
			_apiIMendesService = apiIMendesService;
			Lista = new Lista<ProdutoDevolvidoViewModel>();
		}

		public Lista<ProdutoDevolvidoViewModel> Lista
		{
			get { return GetProperty( () => Lista ); }
			set { SetProperty( () => Lista, value ); }
		}

		public override void ProjectedAsViewModel()
		{
		}

		public override bool Valido => true;

		public HistoricoAcesso HistoricoAcesso
		{
			get { return GetProperty( () => HistoricoAcesso ); }
			set { SetProperty( () => HistoricoAcesso, value ); }
		}

		public async Task Consultar( IWService service )
		{
			try
			{
				ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Consultando histórico de acesso..."));
				
				// The company's CpfCnpj is used for both the status check and the history request,
				// so both calls target the same client.
				var emitente = service.Canal<IPessoaModuleService,PessoaDto>(x => x.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
				var status = await _apiIMendesService.GetAsync<MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente.StatusCliente>(IMendesGetStatusCliente.Criar().ComCnpj(emitente.CpfCnpj));
				// A failed status aborts before the history POST: the thrown message reaches the
				// catch and is shown, and Lista keeps its previous rows.
				if ( !status.sucesso )
				{
					throw new Exception( status.mensagem );
				}

				HistoricoAcesso = await _apiIMendesService.PostAsync<HistoricoAcesso>( IMendesPostEnviaRecebeDados.Criar().ComDados( (EnviaRecebeDados) MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados.HistoricoAcesso.Criar().ComCnpj( emitente.CpfCnpj ) ), "application/json");
				// Cleared only after the POST succeeds, so a failed request does not empty the
				// list already on screen.
				Lista.Limpar();

				foreach ( var produtoDevolvido in HistoricoAcesso.prodDevolvidos )
				{
					// Each API item is copied into a ProdutoDevolvido, with the motive taken as
					// text from MotivoDevolucaoToText, and wrapped together with the shared
					// service.
					var produto = new ProdutoDevolvido( produtoDevolvido.id, produtoDevolvido.codigo, produtoDevolvido.descricao, produtoDevolvido.MotivoDevolucaoToText, produtoDevolvido.dtinclusao, produtoDevolvido.dtdevolucao );
					Lista.Adicionar( new ProdutoDevolvidoViewModel( produto,_apiIMendesService ) );
				}

				// An empty result still clears Lista and then tells the user that no returned
				// product exists.
				if ( !HistoricoAcesso.prodDevolvidos.Any() )
				{
					DialogoFactory.MostrarDialogoConfirma( "Nenhum produto devolvido", false, HorizontalAlignment.Center );
				}
			}
			catch ( Exception ex )
			{
				ex.ShowLastException();
			}
			finally
			{
				// Runs on success and failure alike, so the loader opened at the start is hidden
				// in both cases.
				ThreadPrincipal.Executar( LoaderProcessoService.EsconderLoader );
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			
			// Lista is owned by this view model and is disposed together with it.
			Lista.Dispose();
		}
	}
}
