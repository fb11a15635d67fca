/*
 * Loads the server IP and startup window state from an XML configuration file into two properties,
 * and writes them back. Saving rereads the file and saves what was read with both values applied.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Servidor.Infra.Interfaces;
using System;
using System.Windows;

namespace Servidor.Infra.Services
{
    public class InicializacaoService : IInicializacaoService
    {
        private readonly XmlConfiguracaoServerFile _xmlConfiguracaoServerFile;

        public InicializacaoService()
        {
            _xmlConfiguracaoServerFile = new XmlConfiguracaoServerFile();
        }
        public void SalvarConfiguracaoNoArquivo()
        {
            // Ip and Estado must be set before this call, because their current values go into the
            // saved configuration.
            var configuracao = _xmlConfiguracaoServerFile.Read<ConfiguracaoServer>();
            _xmlConfiguracaoServerFile.Save(configuracao.ComIp(Ip).ComEstadoDeInicializacaoDoServidor(Estado));
        }

        public WindowState Estado { get; set; }

        public string Ip { get; set; }

        public void LerConfiguracaoDoArquivo()
        {
            try
            {
                var configuracao = _xmlConfiguracaoServerFile.Read<ConfiguracaoServer>();
                Ip = configuracao.Ip;
                Estado = configuracao.EstadoDeInicializacaoDoServidor;
            }
            catch (Exception)
            {
                // On any read failure the window falls back to Normal, and Ip keeps its previous
                // value.
                Estado = WindowState.Normal;
            }
            
        }
    }
}
