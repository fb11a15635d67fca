/*
 * Purchase-order form built on the incoming-movement form, with PedidoCompraViewModel as the main
 * view model and document-auxiliary product totals. Apart from handing the DTO, services and
 * navigation callbacks to the base, it only sets up four tabs: header, items, totals and
 * additional data, the last one showing notes built from Dto.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abas;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.PedidoDeCompra
{
	public class PedidoCompraFormulario : MovimentacaoEntradaFormulario<PedidoCompraViewModel,
		DocumentoAuxiliarTotalizacaoProdutoViewModel>
	{
		public PedidoCompraFormulario(MovimentacaoDto dto, IWService service,
			IAutenticacaoService autenticacaoService, Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico,
			Action<ISelecaoCommandParameter, Action> navegarEstoque, NavigationBase navegarView) : base(dto, service,
				autenticacaoService, pesquisarProdutoServico, navegarEstoque, navegarView)
		{
			// PrincipalViewModel, ItensViewModel, TotalizacaoViewModel and Dto come from the base,
			// whose constructor has already run when this body executes.
			AdicionarProjetarAbas(
				new CabecalhoAbaViewModel(PrincipalViewModel),
				new ItensAbaViewModel(ItensViewModel),
				new TotalizacaoAbaViewModel(TotalizacaoViewModel),
				new DadosAdicionaisAbaViewModel(new ObservacaoDocumentoAuxiliarViewModel(Dto)));
		}
	}
} 
