/*
 * Starts and stops the Gertec server in PMTG.DLL, skipping both when no configuration names
 * Gertec. It lists terminal IPs from the connection table that the DLL fills.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using MelriRa.Infrastructure.Crosscutting.MicroTerminal.Types;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes.Gertec
{
    public class GertecMicroTerminalServer : MicroTerminalServerBase
    {
        #region Atributos
        private readonly System.IntPtr _intPtr;
        #endregion

        #region Construtor
        public GertecMicroTerminalServer(IEnumerable<MtConfiguracao> configuracoes) : base(configuracoes)
        {
            _intPtr = default(System.IntPtr);
        }
        #endregion

        #region Métodos
        public override string[] ObterListaIps()
        {
            Ttabsock tab = new Ttabsock();
            GertecMicroTerminalDeclaracoes.mt_connectlist(ref tab);

            // Every TSOCK element becomes an IPAddress through the long constructor, so the result
            // has one string per table slot, and any zero slot formats as 0.0.0.0.
            return tab.TSOCK.Select(x => new IPAddress(x).ToString()).ToArray();
        }


        public override bool IniciarComunicacao()
        {
            // The DLL is called only after the configuration check passes, and a return of 1
            // counts as success.
            return  Configuracoes.Any(x => x.FabricantesMicroTerminal == FabricantesMicroTerminal.Gertec) 
                    && GertecMicroTerminalDeclaracoes.mt_startserver(_intPtr, 0, 1) == 1;
        }

        public override void FinalizarComunicacao()
        {
            if (Configuracoes.Any(x => x.FabricantesMicroTerminal == FabricantesMicroTerminal.Gertec))
                GertecMicroTerminalDeclaracoes.mt_finishserver();
        }
        #endregion
    }
}
