/*
 * Backs the correction form for one returned product: it searches the IMendes catalog by
 * description and lets the user pick a replacement. When projected, it copies the product's
 * current description from the dto and starts a search at once; later searches run through
 * PesquisarPorDescricaoCommand. Consultar POSTs the description with the company's CpfCnpj and
 * refills Lista with the returned products. On update, the item the user selected is written back
 * to the dto as ProdutoRelacionado, which the correction callback in ProdutoDevolvidoViewModel
 * then checks.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Widgets.FichaMaster;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.DescricaoProdutos;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.RemoverDevolvidos;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.Wpf.ControlesUsuario.FichaMaster;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Produto = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.DescricaoProdutos.Produto;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
	public class CorrigirCadastroViewModel : ViewModelDtoBase<ProdutoDevolvido>, IViewModelPrincipal
	{
		private readonly ApiIMendesService _apiIMendesService;

		/// <summary>
		/// Leaves the API service, the command and Lista unset; only the constructor below
		/// initializes them.
		/// </summary>
		public CorrigirCadastroViewModel()
		{
			
		}

		public CorrigirCadastroViewModel(ProdutoDevolvido dto, ApiIMendesService apiIMendesService) : base(dto)
		{
			_apiIMendesService = apiIMendesService;
			// The command is enabled only while Descricao is non-empty, as
			// PodePesquisarPorDescricao decides.
			PesquisarPorDescricaoCommand = new DelegateCommand(PesquisarPorDescricao,
				PodePesquisarPorDescricao);
			Lista = new Lista<Produto>();
		}

		private void PesquisarPorDescricao()
		{
			// The search is started through ThreadPrincipal.Executar with an async lambda, so
			// PesquisarPorDescricao returns without awaiting Consultar.
			ThreadPrincipal.Executar( async () =>
			{
				await Consultar();
			});
		}

		public async Task Consultar()
		{
			try
			{
				ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Consultando produto na base IMendes..."));

				// Unlike the history query, this method obtains its own service from DadosSistema
				// instead of receiving one as an argument.
				var service = DadosSistema.GetService();
				var emitente = service.Canal<IPessoaModuleService, PessoaDto>( x => x.ObterPessoaPorId( DadosSistema.EmpresaLogada.Id ) );

				// The current Descricao is sent, not the product's original description, so text
				// the user edits changes the search.
				var descricaoProdutos = await _apiIMendesService.PostAsync<MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.DescricaoProdutos.DescricaoProdutos>( IMendesPostEnviaRecebeDados.Criar().ComDados( (EnviaRecebeDados) MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados.DescricaoProdutos.Criar().ComCnpj( emitente.CpfCnpj ).ComDescricao( Descricao ) ), "application/json");

				// Cleared only after a successful POST; on failure the previous results remain and
				// the error is shown.
				Lista.Limpar();
				foreach ( var produto in descricaoProdutos.produto )
				{
					Lista.Adicionar( produto );
				}
			}
			catch ( Exception ex )
			{
				ex.ShowLastException();
			}
			finally
			{
				ThreadPrincipal.Executar( LoaderProcessoService.EsconderLoader );
			}
		}

		private bool PodePesquisarPorDescricao()
		{
			// Null or "" disables the search; text of only spaces still enables it.
			return !String.IsNullOrEmpty( Descricao );
		}

		public string Descricao
		{
			get { return GetProperty( () => Descricao ); }
			set { SetProperty( () => Descricao, value ); }
		}

		public Lista<Produto> Lista
		{
			get { return GetProperty( () => Lista ); }
			set { SetProperty( () => Lista, value ); }
		}

		/// <summary>
		/// Copies the product's description as the initial search text and searches right away, so
		/// the list fills without user action; Dto.ProdutoServicoEmpresa must already be set, since
		/// it is dereferenced here.
		/// </summary>
		public override void ProjectedAsViewModel()
		{
			Descricao = Dto.ProdutoServicoEmpresa.ProdutoServico.Descricao;
			PesquisarPorDescricao();
		}

		/// <summary>
		/// After the base copy, stores the selected catalog item in ProdutoRelacionado; if
		/// ItemSelecionado is null, the correction callback treats the product as not corrected.
		/// </summary>
		public override void AtualizarDto<T>( ref T dto )
		{
			base.AtualizarDto( ref dto );
			base.Dto.ProdutoRelacionado = Lista.ItemSelecionado;
		}

		public string ToTituloLista()
		{
			return string.Empty;
		}

		public IFormulario CriarFormulario()
		{
			// The form receives the same dto and API service this view model holds.
			return new CorrigirCadastroFormulario(Dto,_apiIMendesService);
		}

		public ICommand PesquisarPorDescricaoCommand { get; set; }

		public string ToTituloFicha()
		{
			return string.Empty;
		}

		public override void Dispose()
		{
			base.Dispose();
			
			Lista.Dispose();
		}
	}
}
