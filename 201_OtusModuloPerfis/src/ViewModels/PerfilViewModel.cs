/*
 * Main profile view model that moves the active flag and description between the screen and
 * PerfilDto, and creates the profile form.
 */
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace Otus.Modulo.Perfis.ViewModels
{
    public class PerfilViewModel : ViewModelHybridObject<PerfilDto>, IViewModelPrincipal
    {
        public PerfilViewModel() { }

        public PerfilViewModel(PerfilDto dto) : base(dto) { }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // Each change is also written straight into Dto, so the form built from Dto sees the
            // current description before AtualizarDto runs.
            set { SetProperty(() => Descricao, value, AtualizarDescricaoDto); }
        }

        public IFormulario CriarFormulario()
        {
            // The form receives the same Dto that this view model edits.
            return new PerfilFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only a PerfilDto is updated; any other type returns early, and base.AtualizarDto is
            // not called either.
            var perfilDto = dto as PerfilDto;

            if (perfilDto == null)
                return;

            perfilDto.Ativo = Ativo;
            perfilDto.Descricao = Descricao;

            base.AtualizarDto(ref dto);
        }

        public string ToTituloLista()
        {
            return "Perfis do usuário";
        }

        public string ToTituloFicha()
        {
            return "Perfil do usuário";
        }

        private void AtualizarDescricaoDto()
        {
            Dto.Descricao = Descricao;
        }
    }
}
