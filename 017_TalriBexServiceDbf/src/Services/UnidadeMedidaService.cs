/*
 * Loads units of measure from the DBF source chosen by the UnidadeDeMedida relation, falling back
 * to the built-in RelacaoUnidadesDeMedida table when that source is empty, then keeps one unit per
 * Sigla and caches the list.
 */
using TalriBex.Dbf.Framework.Context;
using TalriBex.Dbf.Framework.Models;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.UnidadeMedida;
using TalriBex.ServiceDbf.Enums;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using TalriBex.ServiceDbf.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceDbf.Services
{
    public class UnidadeMedidaService : IUnidadeMedidaService
    {
        private readonly DbfContext _dbfContext;
        private IEnumerable<UnidadeDeMedida> _unidadeDeMedidas;

        public UnidadeMedidaService(DbfContext dbfContext) => _dbfContext = dbfContext;

        /// <summary>
        /// Returns null, not an empty list, until the loading overload has run.
        /// </summary>
        public async Task<IEnumerable<UnidadeDeMedida>> ObterListaDeUnidadesDeMedida() => await Task.FromResult(_unidadeDeMedidas);

        public async Task<IEnumerable<UnidadeDeMedida>> ObterListaDeUnidadesDeMedida(IEnumerable<Relacao> relacoes)
        {
            var unidadesDeMedidas = (await Task.FromResult(_dbfContext.ObterDados<UnidadeDeMedida>(relacoes.FirstOrDefault(r => r.Destino == TipoCadastroPessoa.UnidadeDeMedida.GetNameEnum())))).ToList();
            if (!unidadesDeMedidas.Any())
            {
                // The fallback table maps each Sigla key to its Descricao.
                unidadesDeMedidas = RelacaoUnidadeMedida.RelacaoUnidadesDeMedida
                                    .Select(u => new UnidadeDeMedida { Sigla = u.Key, Descricao = u.Value })
                                    .ToList();
            }

            var id = 0;
            // The first unit of each Sigla wins; the counter is passed by reference so SetarId can
            // advance it across groups, and ToList fixes the ids by running this projection only
            // once.
            _unidadeDeMedidas = unidadesDeMedidas.GroupBy(unidade => unidade.Sigla).Select(u =>
            {
                var unidade = u.FirstOrDefault();
                unidade?.SetarId(ref id);

                return unidade;
            }).ToList();

            return _unidadeDeMedidas;
        }
    }
}
