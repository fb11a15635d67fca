/*
 * Reacts to the event raised after a Matriz is added: it builds a Consumidor from the new entity's
 * Carteira main national address and passes it to the Pessoa write repository's Update. Any
 * exception is caught and discarded, so a failure here does not reach the code that raised the
 * event.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Utils;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class ClienteConsumidorHandler : IDomainEventHandler<DepoisAdicionarEntityEvent<Matriz>>
    {
        private readonly IRepositoryWrite<Pessoa> _pessoaRepositoryWrite;

        public ClienteConsumidorHandler(IRepositoryWrite<Pessoa> pessoaRepositoryWrite)
        {
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
        }

        public void Handle(DepoisAdicionarEntityEvent<Matriz> domainEvent)
        {
            try
            {
                // If Entity, Carteira or the address is null, the exception is thrown before
                // Update runs, so nothing is written.
                _pessoaRepositoryWrite.Update(
                Consumidor
                .Criar()
                .ComEndereco(domainEvent.Entity.Carteira.EnderecoPrincipalNacional)
                .Build());
            }
            catch (Exception)
            {
            }
        }
    }
}
