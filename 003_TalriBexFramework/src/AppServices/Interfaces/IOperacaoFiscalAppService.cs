/*
 * Declares an asynchronous call returning a sequence of OperacaoFiscalConversao items from the
 * OperacoesFiscais models.
 */
using TalriBex.Framework.Models.Cadastros.OperacoesFiscais;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IOperacaoFiscalAppService
    {
        Task<IEnumerable<OperacaoFiscalConversao>> ObterListaDeOperacoesFiscais();
    }
}
