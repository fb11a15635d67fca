/*
 * Edits the observation text of a delivery control, plus a tab descriptor titled "DADOS
 * ADICIONAIS" for it. Every set of Observacao is copied straight into the DTO, and users allowed
 * to search can append preset observations chosen in a list view.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
	public class ObservacaoControleEntregaAbaViewModel : AbaAuxiliarViewModelBase
	{
		public ObservacaoControleEntregaAbaViewModel(IViewModelDtoBase viewModel)
			: base("DADOS ADICIONAIS", "Informações complementares", viewModel)
		{
		}
	}

	public class ObservacaoControleEntregaViewModel : ViewModelDtoBase<ControleEntregaDto>
	{
		public ObservacaoControleEntregaViewModel(ControleEntregaDto dto)
			: base(dto)
		{
			// Permission is evaluated once at construction from the three system types; later
			// changes in the user's rights are not seen.
			PodePesquisarObservacao = DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Gerencial),
				typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador),
				typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria));
		}

		public bool PodePesquisarObservacao
		{
			get => GetProperty(() => PodePesquisarObservacao);
			set => SetProperty(() => PodePesquisarObservacao, value);
		}

		public MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter
		{
			// The callback appends the chosen observations' contents joined by spaces. For
			// "Entregar cedo  " and picks "A" and "B", it trims, adds one space and yields
			// "Entregar cedo A B".
			get => new MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>(
				"ObservacaoDadoAdicionalListaView",
				observacao =>
				{
					if (!string.IsNullOrEmpty(Observacao))
					{
						Observacao = Observacao.TrimEnd() + " ";
					}

					// When Observacao was null or empty, concatenating with it gives just the
					// joined text, for example "A B".
					Observacao += string.Join(" ", observacao.Select(x => x.Conteudo));
				}, true);
		}

		public string Observacao
		{
			get => GetProperty(() => Observacao);
			// The setter callback keeps Dto.Observacao equal to the property, so the DTO holds the
			// text even before AtualizarDto runs.
			set => SetProperty(() => Observacao, value, () =>
			{
				Dto.Observacao = Observacao;
			});
		}

		public override void ProjectedAsViewModel()
		{
			Observacao = Dto.Observacao;
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			// A DTO of any other type is left untouched.
			var controleEntrega = dto as ControleEntregaDto;
			if (HelperObject.IsNull(controleEntrega)) return;

			controleEntrega.Observacao = Observacao;
			base.AtualizarDto(ref controleEntrega);
		}
	}
}
