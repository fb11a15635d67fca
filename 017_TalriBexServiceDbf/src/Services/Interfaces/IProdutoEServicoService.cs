/*
 * Contract for asynchronously building complete product and service records from collections that
 * the caller passes in.
 */
using TalriBex.Dbf.Framework.Models;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceDbf.Services.Interfaces
{
    public interface IProdutoEServicoService
    {
        /// <summary>
        /// The caller loads all five inputs beforehand: relations, subgroups, brands, units of
        /// measure, and string-to-int state taxation pairs.
        /// </summary>
        Task<IEnumerable<ProdutoEServicoCompleto>> ObterListaDeProdutosEServicos(IEnumerable<Relacao> relacoes,
            IEnumerable<SubGrupoCompleto> subGrupos,
            IEnumerable<Marca> marcas,
            IEnumerable<UnidadeDeMedida> unidadesDeMedida,
            IEnumerable<KeyValuePair<string, int>> tributacoesEstaduais);
    }
}
