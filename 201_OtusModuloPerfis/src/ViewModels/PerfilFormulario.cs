/*
 * Builds the edit form for a profile with two tabs, one for the main profile data and one for its
 * restrictions. The restrictions tab lists only the system restrictions flagged for display in
 * this module, then marks the ones the profile already holds.
 */
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Perfis.ViewModels
{
    public class PerfilFormulario : FormularioEntity<PerfilDto>
    {
        public PerfilFormulario(PerfilDto dto) : base(dto)
        {
            var itemAbaPrincipal = new PerfilViewModel(Dto);

            var restricoesSistemaExibir = new List<RestricaoDto>(Dto.Sistema.Restricoes.Where(restricao => restricao.ExibirNoModuloPerfis));

            var restricoesUsuario = new List<RestricaoDto>(Dto.Restricoes);

            var itemAbaRestricoes = new RestricaoViewModel(restricoesSistemaExibir);
            itemAbaRestricoes.ProjectedAsViewModel(restricoesUsuario);

            AdicionarProjetarAbas(new PerfilAbaViewModel(itemAbaPrincipal), new RestricaoAbaViewModel(itemAbaRestricoes));
        }
    }
}
