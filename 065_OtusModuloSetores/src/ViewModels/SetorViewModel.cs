/*
 * Sector view model that mirrors the DTO's Descricao with a non-empty rule, and supplies the list
 * and form titles and the form factory.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Mvvm;

namespace Otus.Modulo.Setores.ViewModels
{
    public class SetorViewModel : ViewModelDtoBase<SetorDto>, IViewModelPrincipal
    {
        public SetorViewModel() { }
        public SetorViewModel(SetorDto dto) : base(dto) { }

        #region Propriedades

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // Each set also writes the new value into the DTO, so the DTO stays current even
            // before AtualizarDto runs.
            set { SetProperty(() => Descricao, value, () => Dto.Descricao = Descricao); }
        }
        #endregion


        #region IViewModelPrincipal Membros

        public override void ProjectedAsViewModel()
        {
            // Loads the value from the DTO; because the setter writes back to the DTO, this also
            // reassigns Dto.Descricao with the same value.
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var descricao = dto as SetorDto;

            // If the object is not a SetorDto, nothing is copied and the base update is skipped
            // too.
            if (descricao == null) return;

            descricao.Descricao = Descricao;

            base.AtualizarDto(ref descricao);
        }

        public string ToTituloLista()
        {
            return "Setores";
        }

        public string ToTituloFicha()
        {
            return "Setor";
        }

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IFormulario CriarFormulario()
        {
            // The form builds its own tab view model from this same DTO reference.
            return new SetorFormulario(Dto);
        } 
        #endregion
    }
}
