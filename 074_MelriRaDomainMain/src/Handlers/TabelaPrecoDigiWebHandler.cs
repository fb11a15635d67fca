/*
 * When a persisted user is a UsuarioDigiWeb, price-table synchronization objects are seeded on a
 * separate thread. The handler returns without waiting for that thread. The seeding runs once in
 * effect: if any DigiWeb price-table object already exists, nothing is added. Otherwise one
 * TabelaPrecoSincronizacao, holding just the table id, is created for every active price table and
 * added in a single call.
 */
namespace MelriRa.Domain.Main.Handlers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Aggregates.CadastrosAgg.TabelasPreco;
    using Aggregates.CadastrosAgg.Usuarios;
    using Aggregates.DigiWebAgg;
    using Aggregates.DigiWebAgg.Movimentacoes;
    using Core;
    using Core.Events;
    using Events.CadastrosEv;
    using Infrastructure.Crosscutting.Attribute;
    using Infrastructure.Crosscutting;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Data.Core.Interfaces;

    [DoNotVirtualize]
    public class TabelaPrecoDigiWebHandler : IDomainEventHandler<PersistiuUsuarioDomainEvent>
    {
        private readonly IRepositoryRead<TabelaPreco> tabelaPrecoRepositoryRead;
        private readonly IRepositoryRead<ObjetoDigiWeb> objetoDigiWebRepositoryRead;
        private readonly IRepositoryWrite<ObjetoDigiWeb> objetoDigiWebRepositoryWrite;

        public TabelaPrecoDigiWebHandler(
            IRepositoryRead<ObjetoDigiWeb> repositoryRead,
            IRepositoryWrite<ObjetoDigiWeb> repositoryWrite,
            IRepositoryRead<TabelaPreco> tabelaPrecoRepositoryRead)
        {
            this.objetoDigiWebRepositoryRead = repositoryRead;
            this.objetoDigiWebRepositoryWrite = repositoryWrite;
            this.tabelaPrecoRepositoryRead = tabelaPrecoRepositoryRead;
        }

        public void Handle(PersistiuUsuarioDomainEvent domainEvent)
        {
            // Other user types are ignored. For a DigiWeb user the work below is handed to a new
            // thread, so the event caller is not blocked by the reads and the insert.
            if (HelperObject.IsNot<UsuarioDigiWeb>(domainEvent.Entity))
            {
                return;
            }

            (new Thread(this.CriarTabelasDePreco)).Start();
        }

        /// <summary>
        /// The synchronization object carries only the price table's id and nothing else from the
        /// table.
        /// </summary>
        private static TabelaPrecoSincronizacao Map(TabelaPreco tabelaPreco)
        {
            return FluentFactory<TabelaPrecoSincronizacaoFactory>.Init().SetarTabelaPrecoId(tabelaPreco.Id).Criar();
        }

        private void CriarTabelasDePreco()
        {
            IEnumerable<TabelaPreco> tabelasPreco;

            // Exceptions are swallowed here because an unhandled exception on a thread started
            // with new Thread would terminate the process.
            try
            {
                // The existence of any price-table object acts as the guard, so later DigiWeb user
                // saves do not reseed the tables.
                if (this.objetoDigiWebRepositoryRead.Find(ObjetoDigiWebSpecifications.TabelasPreco(EntityBaseSpecification<ObjetoDigiWeb>.All())).Any())
                {
                    return;
                }

                // Only active price tables are mapped, so inactive ones get no synchronization
                // object.
                tabelasPreco = this.tabelaPrecoRepositoryRead.Find(EntitySpecification<TabelaPreco>.Ativo());

                this.objetoDigiWebRepositoryWrite.Add(tabelasPreco.Select(TabelaPrecoDigiWebHandler.Map));
            }
            catch (Exception)
            {
            }
        }
    }
}
