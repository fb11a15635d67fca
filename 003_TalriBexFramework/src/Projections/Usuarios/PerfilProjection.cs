/*
 * Builds a domain Perfil from its description and its restrictions, converting each restriction
 * and its rights through RestricaoProjection. Unlike the tax projections, this code does not catch
 * or log errors.
 */
using TalriBex.Framework.Models.Cadastros.Usuarios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Usuarios
{
    public static class PerfilProjection
    {
        public static Perfil RetornaObjetoPerfil(this PerfilConversao perfilConversao)
        {
            return FluentFactory<PerfilFactory>.Init()
                .SetarDescricao(perfilConversao.Descricao)
                .AdicionarRestricoes(perfilConversao.Restricoes.MorfarCollection())
                .Criar();
        }
    }
}
