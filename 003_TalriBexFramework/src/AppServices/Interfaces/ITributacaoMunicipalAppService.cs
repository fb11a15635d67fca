/*
 * Declares an asynchronous call returning a TributacaoMunicipalConversao sequence; the default
 * here returns an empty one.
 */
using TalriBex.Framework.Models.Cadastros.TributacoesMunicipais;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface ITributacaoMunicipalAppService
    {
        Task<IEnumerable<TributacaoMunicipalConversao>> ObterListaDeTributacoesMunicipais();
    }
}
