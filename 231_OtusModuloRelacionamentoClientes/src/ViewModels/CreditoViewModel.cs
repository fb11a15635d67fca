/*
 * Holds the cashback credit rows for a grid and supplies the fixed texts that the grid and report
 * printing interfaces read. The DTO passed to the base starts as an empty sequence and is not
 * touched again here. Rows live only in Itens, which SetarCashback fills through
 * ThreadPrincipal.Executar so the bound list is changed there and not on the caller's thread.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
	using DevExpress.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.ViewModel;
	using Otus.Infraestrutura.Interfaces;
	using Otus.Infraestrutura.Models;
	using Otus.Infraestrutura.ViewModels;
	using System.Collections.Generic;
	using System.Linq;

	public class CreditoViewModel : ViewModelDtoBase<IEnumerable<MelriRa.Application.Main.Dto.Cadastros.Pessoas.ItemCreditoDebitoCashbackDto>>, IViewModelImprimirGrid, IViewModelImprimir
	{
		public CreditoViewModel()
			: base(Enumerable.Empty<MelriRa.Application.Main.Dto.Cadastros.Pessoas.ItemCreditoDebitoCashbackDto>())
		{
			// Itens is created here so that SetarCashback can call Adicionar on it without a null
			// check.
			Itens = new Lista<MelriRa.Application.Main.Dto.Cadastros.Pessoas.ItemCreditoDebitoCashbackDto>();
		}

		#region Propriedades
		public Lista<MelriRa.Application.Main.Dto.Cadastros.Pessoas.ItemCreditoDebitoCashbackDto> Itens
		{
			get { return GetProperty<Lista<MelriRa.Application.Main.Dto.Cadastros.Pessoas.ItemCreditoDebitoCashbackDto>>(() => Itens); }
			set { SetProperty(() => Itens, value); }
		}
		#endregion

		#region Metodos
		public override void ProjectedAsViewModel()
		{
		}

		public void SetarCashback(IEnumerable<MelriRa.Application.Main.Dto.Cadastros.Pessoas.ItemCreditoDebitoCashbackDto> creditos)
		{
			ThreadPrincipal.Executar(() =>
			{
				// There is no Limpar call before this, unlike SetarProdutos, so rows from an
				// earlier call are kept and the new ones are added to them.
				Itens.Adicionar(creditos);
			});
		}
		#endregion

		#region Impressao

		public string Titulo
		{
			get { return "Cashback para usar em compras"; }
		}

		public string SubTitulo
		{
			get { return string.Empty; }
		}

		public string TagProperty
		{
			get { return "CreditoGridControl"; }
		}

		public string TituloRelatorio
		{
			get { return "Cashback para usar em compras"; }
		}

		public string SubTituloRelatorio
		{
			get { return string.Empty; }
		}

		public bool Retrato { get { return false; } }

		#endregion
	}
}
