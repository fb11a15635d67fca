/*
 * View model for the "other information" screen. It wraps a PessoaOutrasInformacoesDto through its
 * base class, exposes the related person as a change-notifying property, and supplies list and
 * form titles.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class PessoasOutrasInformacoesViewModel : ViewModelDtoBase<PessoaOutrasInformacoesDto>, IViewModelPrincipal
    {
        public PessoasOutrasInformacoesViewModel(PessoaOutrasInformacoesDto dto, PessoaDto pessoaDto)
            : base(dto)
        {
            PessoaDto = pessoaDto;
        }

        /// <summary>
        /// Starts with a PessoaDtoNull rather than null, so ToTituloFicha can read Nome on a view
        /// model built without data.
        /// </summary>
        public PessoasOutrasInformacoesViewModel()
        {
            PessoaDto = new PessoaDtoNull();
        }

        public override void ProjectedAsViewModel()
        {
        }

        public PessoaDto PessoaDto
        {
            get { return GetProperty<PessoaDto>(() => PessoaDto); }
            set { SetProperty(() => PessoaDto, value); }
        }

        public string ToTituloLista()
        {
            return "Outras informações";
        }

        public string ToTituloFicha()
        {
            // For a person whose Nome is "ABC", this returns "Outras informações: ABC".
            return "Outras informações: " + PessoaDto.Nome;
        }
    }
}
