/*
 * Write contract for Agendamento: AddAsync and AdicionarPropriedadeCancelado return Tasks, while
 * both Update overloads, for one entity or a batch, are synchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos
{
    public interface IAgendamentoRepositoryWrite
    {
        Task AdicionarPropriedadeCancelado();
        Task AddAsync(Agendamento entity);
        void Update(IEnumerable<Agendamento> entity);
        void Update(Agendamento entity);
    }
}
