/*
 * Contract for asynchronously fetching the list of municipal taxation rules as TributacaoMunicipal
 * records.
 */
using TalriBex.ServiceG5.Objects.Tributacoes.Municipais;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services.Interfaces
{
    public interface ITributacaoMunicipalService
    {
        Task<IEnumerable<TributacaoMunicipal>> ObterListaDeTributacoesMunicipais();
    }
}
