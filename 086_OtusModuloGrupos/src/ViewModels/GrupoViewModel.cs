/*
 * View model for one group record. It copies Ativo and Descricao from the DTO in
 * ProjectedAsViewModel, writes them back in AtualizarDto, and builds the tabbed GrupoFormulario
 * over the same DTO.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Grupos.ViewModels
{
    public class GrupoViewModel : ViewModelAtivoBase<GrupoDto>, IViewModelPrincipal
    {
        public GrupoViewModel()
        {
        }

        public GrupoViewModel(GrupoDto dto) : base(dto)
        {
        }

        #region [ Propriedades ]

        /// <summary>
        /// Each change also writes Descricao straight to Dto through AtualizarDescricaoDto, so the
        /// DTO reflects edits before AtualizarDto runs.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao { get { return GetProperty(() => Descricao); } set { SetProperty(() => Descricao, value, AtualizarDescricaoDto); } }

        #endregion

        #region [ Metodos ]

        public IFormulario CriarFormulario()
        {
            return new GrupoFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            AlterarStatusViewModel(_ => Ativo = Dto.Ativo);
            AlterarStatusViewModel(_ => Descricao = Dto.Descricao);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Targets that are not a GrupoDto are left untouched, and base.AtualizarDto is skipped
            // as well.
            if (!(dto is GrupoDto grupoDto))
                return;

            AlterarStatusDto(() => grupoDto.Ativo = Ativo);
            AlterarStatusDto(() => grupoDto.Descricao = Descricao);
            base.AtualizarDto(ref dto);
        }

        /// <summary>
        /// Fixed titles: plural for the list screen, singular for the record screen.
        /// </summary>
        public string ToTituloLista()
        {
            return "Grupos";
        }

        public string ToTituloFicha()
        {
            return "Grupo";
        }

        private void AtualizarDescricaoDto()
        {
            Dto.Descricao = Descricao;
        }
        #endregion
    }
}
