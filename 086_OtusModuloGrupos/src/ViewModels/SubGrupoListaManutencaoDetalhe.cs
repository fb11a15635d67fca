/*
 * Subgroup list for editing, passing the DTOs to the list base with SubGrupoFichaManutencaoDetalhe
 * as its row type.
 */
namespace Otus.Modulo.Grupos.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.Grupos;
    using Otus.Infraestrutura.ViewModels;
    using System.Collections.Generic;
    
    public class SubGrupoListaManutencaoDetalhe : ListaDetalheManutencaoBase<SubGrupoDto, SubGrupoFichaManutencaoDetalhe>
    {
        public SubGrupoListaManutencaoDetalhe(IEnumerable<SubGrupoDto> dtos) : base(dtos)
        {
        }
    }
}
