/*
 * Reacts to a persisted-issuer domain event by refreshing every user returned by the administrator
 * specification. Handle passes the event's Emitente to a private method, which reads the matching
 * users, asks Habilitacao for the system's restrictions using the person's formatted CPF/CNPJ and
 * IE number, and writes each refreshed user back through the write repository.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class UsuarioAdministradorHandler : IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly IUsuarioRepositoryRead _repositoryRead;
        private readonly IUsuarioRepositoryWrite _repositoryWrite;
        /// <summary>
        /// Supplies the restrictions passed to each user's Atualizar; the lookup runs once per
        /// updated user, not once per event.
        /// </summary>
        private readonly Habilitacao Habilitacao;

        public UsuarioAdministradorHandler(IUsuarioRepositoryRead usuarioRepositoryRead, IUsuarioRepositoryWrite usuarioRepositoryWrite, Habilitacao habilitacao)
        {
            _repositoryRead = usuarioRepositoryRead;
            _repositoryWrite = usuarioRepositoryWrite;
            Habilitacao = habilitacao;
        }

        private void AtualizarDadosUsuarioAdministradorSistema(Pessoa pessoa)
        {
            // An empty result means no user is updated and Habilitacao is never called.
            var listaUsuarioAdministrador = _repositoryRead.Find(UsuarioSpecifications.PorUsuarioAdministrador());

            foreach (var itemUsuarioAdministrador in listaUsuarioAdministrador)
            {
                // The checks run in this order, and only the first type that matches is converted
                // and updated; a user matching none of the four types is skipped with no write.
                if (itemUsuarioAdministrador is UsuarioSuporte)
                    _repositoryWrite.Update(HelperObject.To<UsuarioSuporte>(itemUsuarioAdministrador)
                        .Atualizar(pessoa, Habilitacao.ObterSistemaPorCnpjEmpresa(pessoa.CpfCnpjFormatado, pessoa.Carteira.Ie.Numero)
                        .Restricoes));
                else if (itemUsuarioAdministrador is UsuarioRevenda)
                    _repositoryWrite.Update(HelperObject.To<UsuarioRevenda>(itemUsuarioAdministrador)
                        .Atualizar(pessoa, Habilitacao.ObterSistemaPorCnpjEmpresa(pessoa.CpfCnpjFormatado, pessoa.Carteira.Ie.Numero)
                        .Restricoes));
                else if (itemUsuarioAdministrador is UsuarioPedirMenu)
                    _repositoryWrite.Update(HelperObject.To<UsuarioPedirMenu>(itemUsuarioAdministrador)
                        .Atualizar(pessoa, Habilitacao.ObterSistemaPorCnpjEmpresa(pessoa.CpfCnpjFormatado, pessoa.Carteira.Ie.Numero)
                        .Restricoes));
                else if (itemUsuarioAdministrador is UsuarioAdministrador)
                    _repositoryWrite.Update(HelperObject.To<UsuarioAdministrador>(itemUsuarioAdministrador)
                        .Atualizar(pessoa, Habilitacao.ObterSistemaPorCnpjEmpresa(pessoa.CpfCnpjFormatado, pessoa.Carteira.Ie.Numero)
                        .Restricoes));
            }
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // No exception is caught here, so a failure from the repositories or Habilitacao
            // propagates to whatever dispatched the event.
            AtualizarDadosUsuarioAdministradorSistema(domainEvent.Emitente);
        }
    }
}
