/*
 * Loads installation paths and settings from an XML file, Configuracao.xml by default, into a
 * ParametrosInstalacao object when constructed, and validates them on demand. Every configured
 * folder must be a non-empty path to an existing directory, and the PAF version must be positive.
 */
using System.IO;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Xmls;

namespace LordeTia.Infraestrutura.Services
{
    public class ConfiguracaoService : IConfiguracaoService
    {
        public ConfiguracaoService(string arquivoConfiguracao = "Configuracao.xml")
        {
            // The file is read only once, here; later changes on disk are not seen unless Xml is
            // replaced.
            Xml = (ParametrosInstalacao)FileIoWrapper.ReadXml(arquivoConfiguracao, typeof(ParametrosInstalacao));
        }
        public ParametrosInstalacao Xml { get; set; }

        /// <summary>
        /// All eleven folders must exist. The check stops at the first failure, so a false result
        /// does not say which entry was wrong.
        /// </summary>
        public bool ConfiguracaoValida()
        {
            return !string.IsNullOrEmpty(Xml.Sistema) && Directory.Exists(Xml.Sistema) &&
                   !string.IsNullOrEmpty(Xml.Servidor) && Directory.Exists(Xml.Servidor) &&
                   !string.IsNullOrEmpty(Xml.TerminalConsulta) && Directory.Exists(Xml.TerminalConsulta) &&
                   !string.IsNullOrEmpty(Xml.MicroTerminal) && Directory.Exists(Xml.MicroTerminal) &&
                   !string.IsNullOrEmpty(Xml.Sat) && Directory.Exists(Xml.Sat) &&
                   !string.IsNullOrEmpty(Xml.PostoService) && Directory.Exists(Xml.PostoService) &&
                   !string.IsNullOrEmpty(Xml.Destino) && Directory.Exists(Xml.Destino) &&
                   !string.IsNullOrEmpty(Xml.Ecf) && Directory.Exists(Xml.Ecf) &&
                   !string.IsNullOrEmpty(Xml.Instalador) && Directory.Exists(Xml.Instalador) &&
                   !string.IsNullOrEmpty(Xml.Desinstalador) && Directory.Exists(Xml.Desinstalador) &&
                   !string.IsNullOrEmpty(Xml.PreInstalador) && Directory.Exists(Xml.PreInstalador) &&
                   Xml.VersaoPaf > 0;
        }
    }
}
