/*
 * Row view model for one returned product that drives its correction. CorrigirCadastro builds the
 * parameter that opens the correction view with the product and API service and registers
 * CallBackCorrigirCadastro for its result. When a replacement was chosen, the callback copies
 * description, barcode, IMendes id and tax data from the matching catalog record into the company
 * product and saves it. It then asks the IMendes API to remove the product from the returned list.
 * The two steps run in order, and a failure in the first skips the second.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.EnviarReceberDados.RemoverDevolvidos;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
	public class ProdutoDevolvidoViewModel : BindableBase
	{
		private readonly ApiIMendesService _apiIMendesService;

		public ProdutoDevolvidoViewModel( ProdutoDevolvido produtoDevolvido, ApiIMendesService apiIMendesService)
		{
			_apiIMendesService = apiIMendesService;
			ProdutoDevolvido = produtoDevolvido;
		}

		/// <summary>
		/// A new parameter is built on each read, so every opening of the correction view gets the
		/// current product and service.
		/// </summary>
		public ISelecaoCommandParameter CorrigirCadastro
		{
			get
			{
				// The callback is handed the ProdutoDevolvido produced by the correction view,
				// carrying the chosen replacement.
				var selecaoCommandParameter = new SelecaoCommandParameter<ProdutoDevolvido>( "CorrigirCadastroFichaView", CallBackCorrigirCadastro, true );
				selecaoCommandParameter.AdicionarParametro( "Dto", ProdutoDevolvido );
				selecaoCommandParameter.AdicionarParametro( "Api", _apiIMendesService );

				return selecaoCommandParameter;
			}
		}

		/// <summary>
		/// Declared async void, so callers cannot await it; exceptions are handled inside by the
		/// two try blocks.
		/// </summary>
		private async void CallBackCorrigirCadastro( ProdutoDevolvido dto )
		{
			// Corrigido reflects whether a replacement was chosen; with none, nothing is saved or
			// removed.
			Corrigido = dto.ProdutoRelacionado.IsNotNull();
			if ( !Corrigido )
			{
				return;
			}

			var service = DadosSistema.GetService();
			try
			{
				ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Consultando produto na base IMendes..."));

				// Looks up the full company-product record for the chosen catalog id, passing null
				// as the first argument; its tax data is copied below.
				var produtoIMendes = await service.Canal<IIMendesModuleService, Task<ProdutoServicoEmpresaDto>>( x => x.ObterProdutoPorCodigoBarrasOuCodigoIMendesSaneamentoGrades( null, dto.ProdutoRelacionado.id.ToStringOrEmpty() ) );

				dto.ProdutoServicoEmpresa.ProdutoServico.Descricao = dto.ProdutoRelacionado.descricao;

				// The replacement's EAN overwrites the barcode only when non-empty, so a blank EAN
				// keeps the existing code.
				if ( !string.IsNullOrEmpty( dto.ProdutoRelacionado.ean ) )
				{
					dto.ProdutoServicoEmpresa.ProdutoServico.Produto.CodigoBarras = dto.ProdutoRelacionado.ean;
				}

				dto.ProdutoServicoEmpresa.ProdutoServico.Produto.CodigoIMendes = dto.ProdutoRelacionado.id.ToString();

				// Tax fields are taken from the looked-up record, overwriting the product's own
				// values.
				dto.ProdutoServicoEmpresa.TributacaoFederal = produtoIMendes.TributacaoFederal;
				dto.ProdutoServicoEmpresa.ProdutoEmpresa.TributacaoEstadual = produtoIMendes.ProdutoEmpresa.TributacaoEstadual;
				dto.ProdutoServicoEmpresa.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria = produtoIMendes.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria;
				// NcmNbs is copied only when the lookup returned something other than an
				// NCMNBSDtoNull instance; otherwise the current value stays.
				if ( produtoIMendes.NcmNbs.IsNot<NCMNBSDtoNull>() )
				{
					dto.ProdutoServicoEmpresa.NcmNbs = produtoIMendes.NcmNbs;
				}
				// The product is saved before the removal request below, so removal is attempted
				// only after a successful save.
				await service.Canal<IProdutoServicoModuleService,Task<ProdutoServicoEmpresaDto>>( x => x.AtualizarAsync( dto.ProdutoServicoEmpresa ) );
				
				ThreadPrincipal.Executar( LoaderProcessoService.EsconderLoader );
			}
			catch ( Exception ex )
			{
				ex.ShowLastException();
				// A failure here ends the callback, so the product is not removed from the
				// returned list.
				return;
			}

			try
			{
				ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Removendo produtos devolvidos da base IMendes..."));

				var emitente = service.Canal<IPessoaModuleService,PessoaDto>(x => x.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));

				// The removal request carries a single product, identified by the returned
				// product's own Id, not the replacement's id.
				List<MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados.Produto> produtos = new List<MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados.Produto>() { MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados.Produto.Criar().ComId( dto.Id.ToString() ) };
				var resultado = await _apiIMendesService.PostAsync<StatusRemoveDevolvidos>( IMendesPostEnviaRecebeDados.Criar().ComDados( (EnviaRecebeDados) MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados.RemoveDevolvidos.Criar().ComDados( MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.EnviaRecebeDados.Dados.Criar().ComCnpj( emitente.CpfCnpj ).ComProdutos( produtos ) ) ), "application/json" );
				// A rejected removal is shown to the user but does not change Corrigido, which is
				// already true at this point.
				if ( !resultado.sucesso )
				{
					DialogoFactory.MostrarDialogoConfirma( resultado.mensagem, false, System.Windows.HorizontalAlignment.Center );
				}
				ThreadPrincipal.Executar( LoaderProcessoService.EsconderLoader );
			}
			catch ( Exception ex )
			{
				ex.ShowLastException();
			}
		}

		public bool Corrigido
		{
			get { return GetProperty( () => Corrigido ); }
			set { SetProperty( () => Corrigido, value ); }
		}

		public ProdutoDevolvido ProdutoDevolvido { get; set; }
	}
}
