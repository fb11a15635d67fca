/*
 * Maintenance list for a user's company profiles. It hands the DTO list to the generic base, which
 * works with the matching form type.
 */
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class PerfilEmpresaListaManutencaoDetalhe : ListaDetalheManutencaoBase<PerfilEmpresaDto, PerfilEmpresaFichaManutencaoDetalhe>
    {
        public PerfilEmpresaListaManutencaoDetalhe(IEnumerable<PerfilEmpresaDto> dtos) : base(dtos)
        {
        }
    }
}
