/*
 * Saves and loads configuration objects as XML through the IXmlFile chosen in the constructor, and
 * publishes each saved object as an event. Salvar publishes only after Save returns, so a write
 * that throws raises no event.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service
{
    public class ConfiguracaoService : IConfiguracaoService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IXmlFile _xmlFile;

        public ConfiguracaoService(IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;
            // The current factory must be set before Create is called, so that Create builds the
            // configuration file handler.
            XmlFileFactory.SetCurrent(new XmlConfiguracaoClientFileFactory());
            _xmlFile = XmlFileFactory.Create();
        }

        public void Salvar<T>(T configuracao)
        {
            _xmlFile.Save(configuracao);
            _eventPublisher.Publish(configuracao);
        }

        public T ObterConfiguracao<T>() where T : class, new()
        {
            // Starts with a new T so that any exception from Read leaves a default configuration
            // as the result instead of propagating.
            var configuracao = new T();
            try
            {
                configuracao = _xmlFile.Read<T>();
            }
            catch (Exception)
            {
            }

            return configuracao;
        }
    }
}
