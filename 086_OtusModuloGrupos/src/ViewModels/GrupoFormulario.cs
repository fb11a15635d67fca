/*
 * Builds a group's form as two tabs, one for main data and one for subgroups.
 */
namespace Otus.Modulo.Grupos.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.Grupos;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using System.Collections.Generic;

    public class GrupoFormulario : FormularioEntity<GrupoDto>
    {
        public GrupoFormulario(GrupoDto dto) : base(dto)
        {
            var grupoViewModel = new GrupoViewModel(Dto);
            // The subgroup tab gets a copy of Dto.SubGrupos, so list edits leave the DTO's
            // collection alone; a null SubGrupos makes the List constructor throw.
            var subGrupoViewModel = new SubGrupoViewModel(new List<SubGrupoDto>(Dto.SubGrupos));
            AdicionarProjetarAbas(new GrupoAbaViewModel(grupoViewModel),
                                    new SubGrupoAbaViewModel( subGrupoViewModel));
        }
    }
}
