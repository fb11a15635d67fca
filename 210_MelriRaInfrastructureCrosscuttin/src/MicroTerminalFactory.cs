/*
 * Builds MicroTerminal instances for the configurations whose manufacturer matches the given
 * server. The three Setar methods only store values and return the factory for chaining. Criar is
 * lazy, so nothing is filtered or built until the result is enumerated, and it uses the values
 * stored at that moment. Each terminal's Id is the position of its IP in the array given to
 * SetarIps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.Bematech;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.Gertec;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.WillTech;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Types;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MicroTerminalFactory
    {
        private string[] _ips;
        private IEnumerable<MtConfiguracao> _configuracoes;
        private IMicroTerminalServer _microTerminalServer;

        public MicroTerminalFactory SetarIps(string[] ips)
        {
            _ips = ips;
            return this;
        }

        public MicroTerminalFactory SetarConfiguracoes(IEnumerable<MtConfiguracao> configuracoes)
        {
            _configuracoes = configuracoes;
            return this;
        }

        public MicroTerminalFactory SetarMicroTerminalServer(IMicroTerminalServer microTerminalServer)
        {
            _microTerminalServer = microTerminalServer;
            return this;
        }

        public IEnumerable<MicroTerminal> Criar()
        {
            IEnumerable<MtConfiguracao> configurados = Enumerable.Empty<MtConfiguracao>();
            // The server's concrete type picks the manufacturer. Any other server type leaves the
            // sequence empty, so Criar yields nothing.
            if (_microTerminalServer.Is<GertecMicroTerminalServer>())
                configurados = _configuracoes.Where(x => x.FabricantesMicroTerminal == FabricantesMicroTerminal.Gertec).ToListEmptyWhenNull();
            else if (_microTerminalServer.Is<BematechMicroTerminalServer>())
                configurados = _configuracoes.Where(x => x.FabricantesMicroTerminal == FabricantesMicroTerminal.Bematech).ToListEmptyWhenNull();
            else if (_microTerminalServer.Is<WillTechMicroTerminalServer>())
                configurados = _configuracoes.Where(x => x.FabricantesMicroTerminal == FabricantesMicroTerminal.Willtech).ToListEmptyWhenNull();

            foreach (var config in configurados)
            {
                // Example: with ips {"A", "B"}, a configuration for B gets Id 1. An IP not in the
                // array gets -1, and that value is still passed to the terminal.
                int indice = Array.FindIndex(_ips, s => s == config.IpTerminal);

                // Dispatches again on the configuration's own manufacturer, which the filter above
                // makes equal to the server's.
                if(config.FabricantesMicroTerminal == FabricantesMicroTerminal.Gertec)
                    yield return new GertecMicroTerminal(indice, config);
                else if (config.FabricantesMicroTerminal == FabricantesMicroTerminal.Bematech)
                    yield return new BematechMicroTerminal(indice, config);
                else if (config.FabricantesMicroTerminal == FabricantesMicroTerminal.Willtech)
                    yield return new WillTechMicroTerminal(indice, config);
            }
        }
    }
}
