/*
 * Detail view model for a group's subgroups, tying the subgroup list and row types to the detail
 * base.
 */
namespace Otus.Modulo.Grupos.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.Grupos;
    using Otus.Infraestrutura.ViewModels;
    using System.Collections.Generic;
    
    public class SubGrupoViewModel : ViewModelDetalheBase<SubGrupoDto, SubGrupoListaManutencaoDetalhe, SubGrupoFichaManutencaoDetalhe>
    {
        #region [ Construtor ]

        public SubGrupoViewModel(List<SubGrupoDto> dto) : base(dto)
        {

        }

        #endregion

        #region [ Funcoes ]

        /// <summary>
        /// Only a GrupoDto target changes, by receiving this model's Dto through
        /// AdicionarSubGrupos; other targets are ignored and the base is never called.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            (dto as GrupoDto)?.AdicionarSubGrupos(Dto);
        }

        #endregion
    }
}
