/*
 * Loads brands from the DBF source chosen by the Marca relation, collapses duplicate descriptions
 * and caches the result for the parameterless overload, which returns an empty sequence before any
 * load.
 */
using TalriBex.Dbf.Framework.Context;
using TalriBex.Dbf.Framework.Models;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDbf.Enums;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using TalriBex.ServiceDbf.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceDbf.Services
{
    public class MarcaService : IMarcaService
    {
        private readonly DbfContext _dbfContext;
        private IEnumerable<Marca> _marcas;

        public MarcaService(DbfContext dbfContext) => _dbfContext = dbfContext;

        public async Task<IEnumerable<Marca>> ObterListaDeMarcas() => await Task.FromResult(_marcas ?? Enumerable.Empty<Marca>());

        public async Task<IEnumerable<Marca>> ObterListaDeMarcas(IEnumerable<Relacao> relacoes)
        {
            var marcas = await Task.FromResult(_dbfContext.ObterDados<Marca>(relacoes.FirstOrDefault(r => r.Destino == TipoCadastroPessoa.Marca.GetNameEnum())));

            var id = 0;
            // Each distinct description becomes one Marca with an Id counted from 1 in first-seen
            // order, so descriptions A, B, A give A=1 and B=2; ToList runs the projection once, so
            // the captured counter is not advanced again on re-enumeration.
            _marcas = marcas.GroupBy(m => m.Descricao).Select(m =>
            {
                id++;

                var marca = new Marca
                {
                    Id = id,
                    Descricao = m.Key
                };

                return marca;
            }).ToList();

            return _marcas;
        }
    }
}
