/*
 * Detail view model for a user's company-profile list. It builds each entry form and adds the
 * whole profile list to a user DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class PerfilEmpresaViewModel : ViewModelDetalheBase<PerfilEmpresaDto, PerfilEmpresaListaManutencaoDetalhe, PerfilEmpresaFichaManutencaoDetalhe>
    {
        public PerfilEmpresaViewModel(List<PerfilEmpresaDto> dto)
            : base(dto)
        {
        }

        protected override PerfilEmpresaFichaManutencaoDetalhe Instanciar(PerfilEmpresaDto dto)
        {
            // Passes the whole list so the form can reject a company already used by another
            // entry. It projects at once so the fields show the DTO's values.
            var fichaVM = new PerfilEmpresaFichaManutencaoDetalhe(dto, Dto);

            fichaVM.ProjectedAsViewModel();

            return fichaVM;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var userDto = dto as UsuarioDto;

            // Only a UsuarioDto receives the profiles; the base update is not called.
            userDto?.AdicionarPerfis(Dto);
        }
    }
}
