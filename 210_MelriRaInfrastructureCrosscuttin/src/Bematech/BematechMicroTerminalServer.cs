/*
 * Fills BemaSB32.ini with the IP addresses of the configured Bematech terminals and reads them
 * back as the terminal list. It opens or closes Bematech communication only when at least one
 * configuration names Bematech. The constructor rewrites the Terminais section, so the list
 * reflects the last server built against the same file. If this array is passed to
 * MicroTerminalFactory.SetarIps, the position of each IP becomes that terminal's Id.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Types;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.Bematech
{
    public class BematechMicroTerminalServer : MicroTerminalServerBase
    {
        #region Atributos
        private readonly IniFile _bemaSB32ini;
        #endregion

        #region Construtor
        public BematechMicroTerminalServer(IEnumerable<MtConfiguracao> configuracoes) : base(configuracoes)
        {
            _bemaSB32ini = new IniFile(@".\BemaSB32.ini");

            var terminaisConfig = configuracoes.Where(x => x.FabricantesMicroTerminal == FabricantesMicroTerminal.Bematech).ToListEmptyWhenNull();
            // Clears keys 0 through 98 first, so entries from an earlier run with more terminals
            // do not survive, and then writes configuration i under key i. Example: terminals with
            // IPs A and B give 0=A and 1=B, leave 2 to 98 empty, and ObterListaIps returns {A, B}.
            for (int i = 0; i < 99; i++)
                _bemaSB32ini.Write("Terminais", i.ToString(), string.Empty);
            for (int i = 0; i < terminaisConfig.Count; i++)
                _bemaSB32ini.Write("Terminais", i.ToString(), terminaisConfig[i].IpTerminal);
        }
        #endregion
        #region Métodos

        public override string[] ObterListaIps()
        {
            var ips = new List<string>();

            for (int i = 0; i < 99; i++)
            {
                var ip = _bemaSB32ini.Read("Terminais", i.ToString());
                if(!string.IsNullOrWhiteSpace(ip))
                    ips.Add(ip);
            }

            return ips.ToArray();
        }

        public override bool IniciarComunicacao()
        {
            return Configuracoes.Any(x => x.FabricantesMicroTerminal == FabricantesMicroTerminal.Bematech) 
                && BematechMicroTerminalDeclaracoes.Bematech_FIT_IniciaComunicacao() == 1;
        }

        public override void FinalizarComunicacao()
        {
            if(Configuracoes.Any(x => x.FabricantesMicroTerminal == FabricantesMicroTerminal.Bematech))
                BematechMicroTerminalDeclaracoes.Bematech_FIT_FechaComunicacao();
        }
        #endregion
    }
}
