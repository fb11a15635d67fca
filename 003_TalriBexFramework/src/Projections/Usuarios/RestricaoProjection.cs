/*
 * Converts conversion-model restrictions into IRestricao objects. Each one takes its TipoModulo as
 * an enum code and its rights through DireitoProjection.MorfarCollection.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Right;
using System.Collections.Generic;
using System.Linq;
using Restricao = TalriBex.Framework.Models.Cadastros.Usuarios.Objects.Restricao;

namespace TalriBex.Framework.Projections.Usuarios
{
    public static class RestricaoProjection
    {
        public static IRestricao Morfar(this Restricao restricao)
        {
            return FluentFactory<RestricaoFactory>.Init()
                .SetarModulo(restricao.TipoModulo.ObterCodigoEnum())
                .AdicionarDireitos(restricao.Direitos.MorfarCollection())
                .Criar();
        }

        public static IEnumerable<IRestricao> MorfarCollection(this IEnumerable<Restricao> restricoes)
        {
            // ToList builds every restriction, and the rights inside it, at this call.
            return restricoes.Select(Morfar).ToList();
        }
    }
}
