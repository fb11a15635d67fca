/*
 * Read contract that returns INaturezaOperacao items from GetAll, without extending the generic
 * IRepositoryRead.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao
{
    public interface INaturezaOperacaoRepositoryRead
    {
        IEnumerable<INaturezaOperacao> GetAll();
    }
}
