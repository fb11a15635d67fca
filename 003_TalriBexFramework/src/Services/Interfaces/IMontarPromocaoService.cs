/*
 * Pairs an async build of Promocao entries wrapped in Persistent with an async save that accepts
 * the same sequence type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes;

namespace TalriBex.Framework.Services.Interfaces
{
    public interface IMontarPromocaoService
    {
        Task<IEnumerable<Persistent<Promocao>>> MontarListaPromocoes();
        Task SalvarListaPromocoes(IEnumerable<Persistent<Promocao>> promocoes);
    }
}
