/*
 * Contract for asynchronously producing merged PessoaCompleta records for a given sequence of
 * Relacao values.
 */
using TalriBex.Dbf.Framework.Models;
using TalriBex.ServiceDbf.Objects.Pessoas;
using TalriBex.ServiceDbf.Objects.ProdutosEServicos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceDbf.Services.Interfaces {
    public interface IPessoaService {
        Task<IEnumerable<PessoaCompleta>> ObterListaDePessoas(IEnumerable<Relacao> relacoes);
    }
}
