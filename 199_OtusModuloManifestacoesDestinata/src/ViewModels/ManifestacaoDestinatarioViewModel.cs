/*
 * Wraps a ManifestacaoDestinatarioDto as a view model through ViewModelDtoBase and, for
 * IViewModelPrincipal, returns fixed Portuguese titles for the list and single-record screens.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Dto;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ManifestacoesDestinatario.ViewModels
{
    public class ManifestacaoDestinatarioViewModel : ViewModelDtoBase<ManifestacaoDestinatarioDto>, IViewModelPrincipal
    {
        public ManifestacaoDestinatarioViewModel()
        {

        }

        public ManifestacaoDestinatarioViewModel(ManifestacaoDestinatarioDto dto) : base(dto)
        {

        }

        public override void ProjectedAsViewModel()
        {
        }

        /// <summary>
        /// Returns the plural title, while ToTituloFicha returns the singular one; both are
        /// constants that ignore the wrapped DTO.
        /// </summary>
        public string ToTituloLista()
        {
            return "Manifestações do destinatário";
        }

        public IFormulario CriarFormulario()
        {
            return null;
        }

        public string ToTituloFicha()
        {
            return "Manifestação do destinatário";
        }


    }
}
