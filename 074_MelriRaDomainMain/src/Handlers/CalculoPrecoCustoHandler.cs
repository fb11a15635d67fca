/*
 * Adds the initial CalculoPrecoCusto record from CalculoPrecoCustoCadastroInicial.Obter each time
 * a DepoisAdicionarEntityEvent<Matriz> is handled.
 */
using System;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using BitwiseAttribute = MelriRa.Infrastructure.Crosscutting.Attribute.DoNotVirtualizeAttribute;

namespace MelriRa.Domain.Main.Handlers
{
    [BitwiseAttribute]
    public class CalculoPrecoCustoHandler : IDomainEventHandler<DepoisAdicionarEntityEvent<Matriz>>
    {
        /// <summary>
        /// Holds the write repository for CalculoPrecoCusto entities, whatever its field name
        /// suggests.
        /// </summary>
        private readonly IRepositoryWrite<CalculoPrecoCusto> _operacaoFiscalRepositoryWrite;

        public CalculoPrecoCustoHandler(IRepositoryWrite<CalculoPrecoCusto> operacaoFiscalRepositoryWrite)
        {
            _operacaoFiscalRepositoryWrite = operacaoFiscalRepositoryWrite;
        }

        public void Handle(DepoisAdicionarEntityEvent<Matriz> domainEvent)
        {
            // No existence check runs before Add, and any exception from Obter or Add is caught
            // and discarded, so a failure here never reaches whoever raised the event.
            try
            {
                _operacaoFiscalRepositoryWrite.Add(CalculoPrecoCustoCadastroInicial.Obter());
            }
            catch (Exception)
            {
            }
        }
    }
}
