/*
 * Keeps a synchronisation record (UsuarioSincronizacao) in step with a user each time a
 * PersistiuUsuarioDomainEvent is handled. Handle returns at once when the user has no active
 * profiles. Otherwise it starts a background thread that finds the Matriz company among the
 * profiles, looks up any stored record for the user id, and then creates, refreshes or deactivates
 * that record. All three paths build the record with the same fluent factory and write it through
 * the write repository. Errors on the thread are logged rather than passed back to the caller.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class UsuarioDigiWebHandler : IDomainEventHandler<PersistiuUsuarioDomainEvent>
    {
        /// <summary>
        /// Used only to look up an existing synchronisation record by user id.
        /// </summary>
        private readonly IRepositoryRead<ObjetoDigiWeb> repositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UsuarioDigiWebHandler(IRepositoryRead<ObjetoDigiWeb> repositoryRead, IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite)
        {
            this.repositoryRead = repositoryRead;
            this.repositoryWrite = repositoryWrite;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(PersistiuUsuarioDomainEvent domainEvent)
        {
            // With no active profiles, no thread is started and no record is touched.
            if (!domainEvent.Entity.PerfisAtivos.Any())
                return;

            // The work runs on its own thread, so Handle returns before anything is written, and
            // an exception here cannot reach the caller; the catch below is the only place it is
            // seen.
            new Thread(() =>
            {
                try
                {
                // Takes the first active profile whose company is a Matriz; the ?. yields null
                // when none matches, which the next check turns into an error.
                Pessoa matriz = (Pessoa)domainEvent.Entity.PerfisAtivos.FirstOrDefault(perfil => perfil.Empresa is Matriz)?.Empresa;
                
                if (matriz is null)
                {
                    throw new Exception("É necessário possuir um perfil empresa referente a matriz.");
                }

                // The 'as' cast gives null both when nothing is found and when the found object is
                // not a UsuarioSincronizacao.
                UsuarioSincronizacao usuara = this.repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorUsuario(EntityBaseSpecification<ObjetoDigiWeb>.All(), domainEvent.Entity.Id)) as UsuarioSincronizacao;

                // UsuarioDigiWeb with a stored record is updated, UsuarioDigiWeb without one is
                // created, and any other user type with a record is deactivated. Any other type
                // without a record falls through and nothing is written.
                if (domainEvent.Entity is UsuarioDigiWeb && !(usuara is null))
                {
                    this.PersistirUsuarioAppAcesso(domainEvent, matriz, usuara);
                }
                else if (domainEvent.Entity is UsuarioDigiWeb)
                {
                        this.PersistirUsuarioApp(domainEvent, matriz);
                    }
                else if (!(usuara is null))
                {
                        this.PersistirUsuarioAppRemover(domainEvent, matriz, usuara);
                }
            }
                catch (Exception ex)
            {
                    // Only the exception message is logged, with the flag set to true.
                    DigiWebLog.CriarLog(string.Format("Erro ao criar usuário: {0}", ex.Message), true);
                }

            }).Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PersistirUsuarioApp(PersistiuUsuarioDomainEvent domainEvent, Pessoa matriz)
        {
            // A new record gets the lowercased email, a null token and Ativo true; no Id, version
            // or sync flag is set here.
            UsuarioSincronizacao usuarioSincronizacao = (UsuarioSincronizacao)FluentFactory<UsuarioSincronizacaoFactory>.Init()
            .SetarEmail(HelperObject.To<UsuarioDigiWeb>(domainEvent.Entity).Email.ToLower())
            .SetarEmpresaId(matriz.Id)
            .SetarUsuarioId(domainEvent.Entity.Id)
            .SetarPassword(domainEvent.Entity.Senha)
            .SetarToken(null)
            .SetarUsername(domainEvent.Entity.Nome)
            .SetarAtivo(true)
            .Criar();

            this.repositoryWrite.Add(usuarioSincronizacao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PersistirUsuarioAppAcesso(PersistiuUsuarioDomainEvent domainEvent, Pessoa matriz, UsuarioSincronizacao usuarioSincronizacao)
        {
            // Rebuilds from the user's current data but carries over Token, IdDigiWeb, Id and
            // Versao from the stored record. Sincronizado false marks it for another sync.
            usuarioSincronizacao = (UsuarioSincronizacao)FluentFactory<UsuarioSincronizacaoFactory>.Init()
            .SetarEmail(HelperObject.To<UsuarioDigiWeb>(domainEvent.Entity).Email.ToLower())
            .SetarEmpresaId(matriz.Id)
            .SetarUsuarioId(domainEvent.Entity.Id)
            .SetarPassword(domainEvent.Entity.Senha)
            .SetarToken(usuarioSincronizacao.Token)
            .SetarUsername(domainEvent.Entity.Nome)
            .SetarSincronizado(false)
            .SetarIdDigiWeb(usuarioSincronizacao.IdDigiWeb.IsEmptyUseNull())
            .SetarId(usuarioSincronizacao.Id)
            .SetarAtivo(true)
            .SetarVersao(usuarioSincronizacao.Versao)
            .Criar();

            this.repositoryWrite.Update(usuarioSincronizacao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PersistirUsuarioAppRemover(PersistiuUsuarioDomainEvent domainEvent, Pessoa matriz, UsuarioSincronizacao usuarioSincronizacao)
        {
            // Unlike the update path, this keeps the stored email instead of the user's and sets
            // Ativo to false.
            usuarioSincronizacao = (UsuarioSincronizacao)FluentFactory<UsuarioSincronizacaoFactory>.Init()
          .SetarEmail(usuarioSincronizacao.Email)
          .SetarEmpresaId(matriz.Id)
          .SetarUsuarioId(domainEvent.Entity.Id)
          .SetarPassword(domainEvent.Entity.Senha)
          .SetarToken(usuarioSincronizacao.Token)
          .SetarUsername(domainEvent.Entity.Nome)
          .SetarSincronizado(false)
          .SetarIdDigiWeb(usuarioSincronizacao.IdDigiWeb.IsEmptyUseNull())
          .SetarId(usuarioSincronizacao.Id)
          .SetarAtivo(false)
          .SetarVersao(usuarioSincronizacao.Versao)
          .Criar();

            // The record is updated as inactive, not deleted.
            this.repositoryWrite.Update(usuarioSincronizacao);
        }
    }
}
