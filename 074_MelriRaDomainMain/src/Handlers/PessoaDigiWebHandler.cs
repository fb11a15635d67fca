/*
 * Keeps a DigiWeb synchronization object for a person after a PersistiuPessoaEvent. The work runs
 * on a separate thread, and that thread is only started when DashboardEnderecoServidor.Carregar()
 * returns a value. On that thread, an Emitente that is neither Cliente nor Fornecedor is skipped.
 * Otherwise the object for the person's Id is looked up: a new PessoaSincronizacao is added when
 * none is found, or the existing one is marked not synchronized and saved. Exceptions inside the
 * thread are swallowed.
 */
using System;
using System.Threading;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class PessoaDigiWebHandler : 
                  IDomainEventHandler<PersistiuPessoaEvent>
    {
        private readonly IRepositoryRead<ObjetoDigiWeb> _objetoDigiWebRepositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoDigiWeb> _objetoDigiWebRepositoryWrite;

        public PessoaDigiWebHandler(
            IRepositoryRead<ObjetoDigiWeb> repositoryRead,
            IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite)
        {
            _objetoDigiWebRepositoryRead = repositoryRead;
            _objetoDigiWebRepositoryWrite = repositoryWrite;
        }

        public void Handle(PersistiuPessoaEvent domainEvent)
        {
            // The thread is built first but only started after the server check below, so it never
            // runs when that check returns null.
            var task = new Thread(() =>
            {
                try
                {
                    if (domainEvent.Entity is Emitente && (domainEvent.Entity.Cliente == null && domainEvent.Entity.Fornecedor == null))
                        return;

                    var obj = _objetoDigiWebRepositoryRead.FindOne(
                            ObjetoDigiWebSpecifications.PorPessoa(EntityBaseSpecification<ObjetoDigiWeb>.All(), domainEvent.Entity.Id));

                    if (HelperObject.IsNull(obj))
                    {
                        // A new object is created from the person's Id alone.
                        _objetoDigiWebRepositoryWrite.Add(PessoaDigiWeb(domainEvent.Entity));
                        return;
                    }

                    // An existing object is not recreated; it is reset to not-synchronized and
                    // updated.
                    _objetoDigiWebRepositoryWrite.Update(obj.SetarNaoSincronizado());
                }
                catch (Exception)
                {
                }
            });

            // Runs on the calling thread, before any background work starts.
            if (DashboardEnderecoServidor.Carregar() == null)
                return;

            task.Start();
        }

        private static PessoaSincronizacao PessoaDigiWeb(EntityBase pessoa)
        {
            return (PessoaSincronizacao)PessoaSincronizacaoFactory.Init().SetarPessoaId(pessoa.Id)
                                    .Criar();
        }
    }
}
