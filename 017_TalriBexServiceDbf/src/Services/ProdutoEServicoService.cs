/*
 * Reads products and services from the DBF source chosen by the ProdutoEServico relation and
 * builds complete entries by combining them with lookup lists supplied by the caller.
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
    public class ProdutoEServicoService : IProdutoEServicoService
    {
        private readonly DbfContext _dbfContext;

        public ProdutoEServicoService(DbfContext dbfContext) => _dbfContext = dbfContext;

        /// <summary>
        /// Subgroups, brands, units of measure and state tax pairs are not loaded here, so the
        /// caller must build them first; this service keeps no cache.
        /// </summary>
        public async Task<IEnumerable<ProdutoEServicoCompleto>> ObterListaDeProdutosEServicos(IEnumerable<Relacao> relacoes, IEnumerable<SubGrupoCompleto> subGrupos, IEnumerable<Marca> marcas, IEnumerable<UnidadeDeMedida> unidadesDeMedida, IEnumerable<KeyValuePair<string, int>> tributacoesEstaduais)
        {
            var produtosEServicos = await Task.FromResult(_dbfContext.ObterDados<ProdutoEServico>(relacoes.FirstOrDefault(r => r.Destino == TipoCadastroPessoa.ProdutoEServico.GetNameEnum())));

            var produtoEServicoLista = new ProdutoEServicoLista();
            produtoEServicoLista.AdicionarProdutosEServicos(produtosEServicos, subGrupos, marcas, unidadesDeMedida, tributacoesEstaduais);

            // The result comes from a fresh ProdutoEServicoLista on every call.
            return produtoEServicoLista.ProdutoEServicos;
        }
    }
}
