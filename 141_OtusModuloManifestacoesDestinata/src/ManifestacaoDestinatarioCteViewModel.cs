/*
 * Wraps a manifest-recipient CT-e DTO as a view model for the main list and record screens,
 * supplying fixed Portuguese titles for each.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestacoesDestinatarioCte.ViewModels
{
	public class ManifestacaoDestinatarioCteViewModel : ViewModelDtoBase<ManifestacaoDestinatarioCteDto>, IViewModelPrincipal
	{
		public ManifestacaoDestinatarioCteViewModel()
		{
		}

		/// <summary>
		/// Hands the DTO to the base class, which holds it.
		/// </summary>
		public ManifestacaoDestinatarioCteViewModel(ManifestacaoDestinatarioCteDto dto) : base(dto)
		{
		}

		public override void ProjectedAsViewModel()
		{
		}

		public string ToTituloLista()
		{
			return "Manifestações do destinatário CT-e";
		}

		public IFormulario CriarFormulario()
		{
			return null;
		}

		public string ToTituloFicha()
		{
			// Singular title for a single record, unlike the plural list title above.
			return "Manifestação do destinatário CT-e";
		}
	}
}
