/*
 * Loads product groups from the DBF source chosen by the Grupo relation, builds them into
 * GrupoCompleto entries through GrupoLista and caches the result on the instance.
 */
using TalriBex.Dbf.Framework.Context;
using TalriBex.Dbf.Framework.Models;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDbf.Enums;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using TalriBex.ServiceDbf.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceDbf.Services
{
    public class GrupoService : IGrupoService
    {
        private readonly DbfContext _dbfContext;
        private IEnumerable<GrupoCompleto> _grupos;

        public GrupoService(DbfContext dbfContext) => _dbfContext = dbfContext;

        /// <summary>
        /// Returns the list cached by the loading overload, which is null until that overload has
        /// run.
        /// </summary>
        public async Task<IEnumerable<GrupoCompleto>> ObterListaDeGrupos() => await Task.FromResult(_grupos);

        public async Task<IEnumerable<GrupoCompleto>> ObterListaDeGrupos(IEnumerable<Relacao> relacoes)
        {
            // Task.FromResult only wraps a synchronous read.
            var grupos = await Task.FromResult(_dbfContext.ObterDados<Grupo>(relacoes.FirstOrDefault(r => r.Destino == TipoCadastroPessoa.Grupo.GetNameEnum())));

            var grupoLista = new GrupoLista();
            grupoLista.AdicionarGrupos(grupos);

            _grupos = grupoLista.Grupos;

            return _grupos;
        }
    }
}
