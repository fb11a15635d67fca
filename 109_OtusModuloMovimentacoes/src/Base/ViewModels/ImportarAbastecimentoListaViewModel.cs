/*
 * Selection list for importing refuellings. The constructor adds the supplied active-record source
 * as a search option. Selecionar returns all checked rows, or else the single highlighted row once
 * it passes validation, and closes the view. Any exception is shown in a dialog instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using System.Windows.Input;
namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
	public class ImportarAbastecimentoListaViewModel : ListaSelecaoBase<AbastecimentoDto, AbastecimentoViewModel>
	{
		public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }

		public ImportarAbastecimentoListaViewModel(IEntityAtivos<AbastecimentoDto, IPostoCombustivelModuleService> ativos)
		{
			Pesquisa.AdicionarOpcao(ativos as OpcaoBase);
			SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarBarraEspaco);
		}

		/// <summary>
		/// Lets the space bar toggle the check on the highlighted row.
		/// </summary>
		private void SelecionarBarraEspaco()
		{
			Itens.Selecionado.Selecionar();
		}

		protected override async Task Selecionar()
		{
			try
			{
				var itensSelecionado = Itens.ObterDtoItensSelecionados();
				// Checked rows take precedence; the highlighted row is used only when nothing is
				// checked.
				if (itensSelecionado.Any())
				{
					ProcessarParametroRetornadoCustom(itensSelecionado);
				}
				else
				{
					var abastecimento = await ObterDtoItemSelecionado();
					// Skips the active check when the base flag asks for it.
					if (!_naoValidarAtivo)
					{
						ValidarAtivo(abastecimento);
					}
					// On a rejected selection the method returns without closing, so the user can
					// pick again.
					if (!ValidarItemSelecionado(abastecimento))
					{
						return;
					}
					ProcessarParametroRetornadoCustom(new List<AbastecimentoDto> { abastecimento });
				}
				FecharView();
			}
			catch (Exception e)
			{
				DialogoFactory.MostrarDialogoConfirma(e.Message);
			}
		}
	}
}
