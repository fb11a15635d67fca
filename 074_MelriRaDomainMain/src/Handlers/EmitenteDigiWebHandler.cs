/*
 * Makes sure each emitente has an EmpresaSincronizacao record by reacting to two domain events.
 * Persisting a UsuarioDigiWeb registers every active emitente, while persisting an emitente
 * registers only that one. Both paths end in RegistrarEmpresaGerenciavel, which adds a record only
 * when none exists for the emitente's Id, so handling the same event twice adds nothing new. Any
 * exception is caught and dropped inside each handler, so it never reaches the event's publisher.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class EmitenteDigiWebHandler :
        IDomainEventHandler<PersistiuUsuarioDomainEvent>,
        IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        /// <summary>
        /// Pessoa reads feed the bulk path; the ObjetoDigiWeb reader and writer are used by the
        /// existence check and the add.
        /// </summary>
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IRepositoryRead<ObjetoDigiWeb> _repositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoDigiWeb> _repositoryWrite;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmitenteDigiWebHandler(IRepositoryRead<Pessoa> pessoaRepositoryRead,
                                      IRepositoryRead<ObjetoDigiWeb> repositoryRead,
                                      IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(PersistiuUsuarioDomainEvent domainEvent)
        {
            try
            {
                // Users of any other type leave the handler before any repository is queried.
                if (domainEvent.Entity.IsNot<UsuarioDigiWeb>())
                {
                    return;
                }

                // The query asks for active persons that are emitentes, and OfType keeps only
                // results that really are Emitente instances.
                var emitentes = _pessoaRepositoryRead.Find(PessoaSpecifications
                                                               .PorEmitente(EntitySpecification<Pessoa>.Ativo()))
                                                     .OfType<Emitente>();

                // The try wraps the whole loop, so an exception on one emitente also skips every
                // emitente after it.
                foreach (var emitente in emitentes)
                {
                    RegistrarEmpresaGerenciavel(emitente);
                }
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            try
            {
                RegistrarEmpresaGerenciavel(domainEvent.Emitente);
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegistrarEmpresaGerenciavel(Emitente emitente)
        {
            // The lookup runs over all ObjetoDigiWeb records for this Id; the as cast turns a
            // match of another type into null, which also leads to an add.
            if ((_repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorEmpresa(EntityBaseSpecification<ObjetoDigiWeb>.All(), emitente.Id))
                                as EmpresaSincronizacao).IsNull())
            {
                _repositoryWrite.Add(CriarEmpresaSincronizacao(emitente));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private EmpresaSincronizacao CriarEmpresaSincronizacao(IEntityVersao entity)
        {
            // Only a Matriz entity gets the matriz flag set to true.
            var isMatriz = entity.Is<Matriz>();

            // A new record always starts with its synchronized flag set to false.
            return EmpresaSincronizacaoFactory
                        .Init()
                            .SetarEmpresaId(entity.Id)
                            .SetarIsMatriz(isMatriz)
                            .SetarSincronizado(false)
                        .Criar();
        }
    }
}
