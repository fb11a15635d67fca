/*
 * Makes sure each issuer has a server configuration after a PersistiuEmitenteDomainEvent. Handle
 * looks up the configuration by the issuer's Id as a string and then branches. If none is found,
 * Add stores the default configuration with PadraoNfse.Completo. If one exists, Update leaves it
 * alone when it is already valid, and otherwise replaces its defaults.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class ConfiguracaoServidorHandler :
        IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly IRepositoryBaseWrite<ConfiguracaoServidor> _configuracaoRepositoryWrite;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoRepositoryRead;

        public ConfiguracaoServidorHandler(
            IRepositoryBaseWrite<ConfiguracaoServidor> configuracaoRepositoryWrite,
            IConfiguracaoServidorRepositoryRead configuracaoRepositoryRead)
        {
            _configuracaoRepositoryWrite = configuracaoRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            ConfiguracaoServidor config = null;
            // The configuration is keyed by the issuer's Id converted to a string, and Add and
            // Update build the default with the same key, so repeated events find the record
            // written earlier.
            config = _configuracaoRepositoryRead.Get(domainEvent.Emitente.Id.ToString());
            // A missing configuration means the issuer is new, so a full default is created and
            // Update is not reached.
            if (config.IsNull())
            {
                Add(domainEvent.Emitente);
                return;
            }

            Update(domainEvent.Emitente, config);
        }

        private void Add(Emitente emitente)
        {
            // New issuers always start with the Completo NFS-e pattern, because there is no
            // earlier choice to keep.
            _configuracaoRepositoryWrite.Add(ConfiguracaoServidorPadrao.ObterConfiguracaoServidorPadrao(emitente.Id.ToString(), Infrastructure.Crosscutting.Enum.PadraoNfse.Completo));
        }

        private void Update(Emitente emitente, ConfiguracaoServidor configAtual)
        {
            Infrastructure.Crosscutting.Enum.PadraoNfse? padraoNfse = null;

            // A configuration already marked Valido is not rewritten, so this event never
            // overwrites a working setup.
            if (configAtual.Valido)
                return;

            // Both NFe and ParametrosNfse may be null, and the null-conditional chain then yields
            // a null pattern instead of throwing.
            padraoNfse = configAtual.NFe?.ParametrosNfse?.PadraoNfse;

            // The pattern already stored is kept when there is one, and Completo is used
            // otherwise. For example, a stored non-Completo pattern is passed into the new default
            // unchanged, while a null one falls back to Completo.
            _configuracaoRepositoryWrite.Update(configAtual.AtualizarConfiguracaoPadrao(ConfiguracaoServidorPadrao.ObterConfiguracaoServidorPadrao(emitente.Id.ToString(),
                                                                                                                                                     padraoNfse.HasValue ? padraoNfse.GetValueOrDefault() :
                                                                                                                                                                           Infrastructure.Crosscutting.Enum.PadraoNfse.Completo)));

        }
    }
}
