/*
 * Writes the configured WillTech terminals into the RelacaoTerminais section of WiComm.ini and
 * opens communication through the cached flag in WillTechMicroTerminalDeclaracoes. It lists IPs by
 * reading that section back for as many terminals as WiComm.dll reports active.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Types;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.WillTech
{
    public class WillTechMicroTerminalServer : MicroTerminalServerBase
    {
        #region Atributos
        private readonly IniFile _wiCommini;
        #endregion

        #region Construtor
        public WillTechMicroTerminalServer(IEnumerable<MtConfiguracao> configuracoes) : base(configuracoes)
        {
            _wiCommini = new IniFile(@".\WiComm.ini");

            var terminaisConfig = Configuracoes.Where(x => x.FabricantesMicroTerminal == FabricantesMicroTerminal.Willtech).ToListEmptyWhenNull();
            _wiCommini.Write("RelacaoTerminais", "NTerm", terminaisConfig.Count.ToString());
            // Resets TM1 to TM99 to -1 and IP0 to IP98 to empty, then gives terminal i the values
            // TM(i+1)=i and IP(i). Example: two terminals give NTerm=2, TM1=0, IP0=first, TM2=1
            // and IP1=second.
            for (int i = 0; i < 99; i++)
            {
                _wiCommini.Write("RelacaoTerminais", "TM" + (i + 1), "-1");
                _wiCommini.Write("RelacaoTerminais", "IP" + i, "");
            }
            for (int i = 0; i < terminaisConfig.Count; i++)
            {
                _wiCommini.Write("RelacaoTerminais", "TM" + (i + 1), i.ToString());
                _wiCommini.Write("RelacaoTerminais", "IP" + i, terminaisConfig[i].IpTerminal);
            }
        }
        #endregion

        #region Métodos

        public override bool IniciarComunicacao()
        {
            return Configuracoes.Any(x => x.FabricantesMicroTerminal == FabricantesMicroTerminal.Willtech) &&
                WillTechMicroTerminalDeclaracoes.IniciarComunicacao();
        }

        public override string[] ObterListaIps()
        {
            // Reads IP0 up to IP(n-1) for the n terminals that WiNterm reports, after a 1 s pause,
            // and skips blank entries.
            var numTerminaisAtivos = WillTechMicroTerminalDeclaracoes.WillTech_Ativos();

            Thread.Sleep(1000);

            var ips = new List<string>();

            for (int i = 0; i < numTerminaisAtivos; i++)
            {
                var ip = _wiCommini.Read("RelacaoTerminais", "IP" + i);
                if (!string.IsNullOrWhiteSpace(ip))
                    ips.Add(ip);
            }

            return ips.ToArray();
        }

        /// <summary>
        /// Makes no DLL call, so the cached connection flag stays set for later IniciarComunicacao
        /// calls.
        /// </summary>
        public override void FinalizarComunicacao()
        {
        }
        #endregion
    }
}
