/*
 * Extension methods that turn profile-company links into session profiles: each company goes
 * through To<Emitente>() and the Emitente Pessoa projection, then is paired with its Perfil's
 * Cliente value, while the collection form either maps every item or returns a new empty list.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Modulo.Autenticacoes.Projections;
using System.Linq;

namespace Otus.Modulo.Autenticacoes.Projections
{
    public static class PerfilEmpresaProjection
    {
        public static PerfilEmpresaSessao Morfar(this IPerfilEmpresa perfilEmpresa)
        {
            // The company is converted with To<Emitente>() first because the Pessoa projection is
            // defined only on Emitente; if that projection gives null, the session profile is
            // built with a null company.
            return new PerfilEmpresaSessao(perfilEmpresa.Empresa.To<Emitente>().Morfar(), perfilEmpresa.Perfil.Cliente);
        }

        public static IEnumerable<PerfilEmpresaSessao> MorfarCollection(this IEnumerable<IPerfilEmpresa> empresasDto)
        {
            var empresas = empresasDto.ToListEmptyWhenNull();

            if (empresas.Any())
            {
                // Select is deferred, so each Morfar call runs only when the caller enumerates the
                // result, and again on every enumeration.
                return empresas.Select(x => x.Morfar());
            }

            // When there are no items, a new empty List is returned instead of a projection.
            IEnumerable<PerfilEmpresaSessao> empresasSistema = new List<PerfilEmpresaSessao>();
            return empresasSistema;
        }
    }
}
