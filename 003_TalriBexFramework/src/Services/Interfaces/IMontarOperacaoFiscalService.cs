/*
 * Pairs an async build of OperacaoFiscal entries in Persistent wrappers with an async save. The
 * build's output feeds the save without conversion.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarOperacaoFiscalService
    {
        Task<IEnumerable<Persistent<OperacaoFiscal>>> MontarListaOperacoesFiscais();
        Task SalvarListaOperacoesFiscais(IEnumerable<Persistent<OperacaoFiscal>> operacoesFiscais);
    }
}
