/*
 * Hosts the incoming-movements module in its fixed region, starting on the movement list view, and
 * clears the shared work-resolution state whenever the module is built or sent back to its
 * original view.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Constant;
using Otus.Modulo.Movimentacoes.Entradas.Views;
using Otus.Modulo.Movimentacoes.Resources;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Seguranca.Direito;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Messager.Move;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.TaskFactory;
using Prism.Regions;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels
{
	public class MovimentacoesEntradaViewModel : ModuloBase
	{
		public MovimentacoesEntradaViewModel(IRegionManager regionManager)
			: base(regionManager, Regioes.ModuloMovimentacoesEntradaRegion, typeof(MovimentacaoEntradaListaView).Name, new ResolucaoTotalTrabalho())
		{
			Resolucao.Reset();
		}

		public override void Original()
		{
			// The reset is skipped whenever the current view's type name contains
			// RelacaoProdutoFornecedorFichaView, so that form keeps the resolution state it is
			// using.
			if (!ViewAtual().GetType().Name.Contains("RelacaoProdutoFornecedorFichaView"))
				Resolucao.Reset();
		}
	}
} 
