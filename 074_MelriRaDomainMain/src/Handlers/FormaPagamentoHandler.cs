/*
 * Adds two default payment forms when a Matriz is added. Each is built through
 * FluentFactory<FormaPagamentoFactory>, and both go to the FormaPagamento write repository in one
 * Add call. There is no try here, so a failure in the factory or in Add propagates to whoever
 * raised the event.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Data.Core.DbContext;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class FormaPagamentoHandler : IDomainEventHandler<DepoisAdicionarEntityEvent<Matriz>>
    {
        private readonly IRepositoryWrite<FormaPagamento> _formaPagamentoRepositoryWrite;

        public FormaPagamentoHandler(IRepositoryWrite<FormaPagamento> formaPagamentoRepositoryWrite)
        {
            _formaPagamentoRepositoryWrite = formaPagamentoRepositoryWrite;
        }

        /// <summary>
        /// The Matriz carried by domainEvent is not read, so the same two entries are added for
        /// every Matriz added.
        /// </summary>
        public void Handle(DepoisAdicionarEntityEvent<Matriz> domainEvent)
        {
            // Each entry runs its own Init to Criar chain. Both use a 30-day interval and differ
            // only in description and installment count, 1 versus 3.
            _formaPagamentoRepositoryWrite.Add(
                new List<FormaPagamento>
                {
                    FluentFactory<FormaPagamentoFactory>
                    .Init()
                    .SetarDescricao("À Vista")
                    .SetarQuantidadeParcela(1)
                    .SetarDiasIntervalo(30)
                    .Criar(),
                    FluentFactory<FormaPagamentoFactory>
                    .Init()
                    .SetarDescricao("Entrada, 30 e 60 dias")
                    .SetarQuantidadeParcela(3)
                    .SetarDiasIntervalo(30)
                    .Criar()
                });
        }
    }
}
