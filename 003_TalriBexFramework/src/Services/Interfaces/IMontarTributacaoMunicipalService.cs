/*
 * Asynchronous contract for TributacaoMunicipal: one method builds a sequence of Persistent
 * wrappers, and the other takes a sequence of that same type to save.
 */
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarTributacaoMunicipalService
    {
        Task<IEnumerable<Persistent<TributacaoMunicipal>>> MontarListaTributacoesMunicipais();
        Task SalvarListaTributacoesMunicipais(IEnumerable<Persistent<TributacaoMunicipal>> tributacoesMunicipais);
    }
}
