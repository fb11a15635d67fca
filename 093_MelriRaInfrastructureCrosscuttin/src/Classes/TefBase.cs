/*
 * Helpers for the file exchange: clearing a file while making sure its directory exists, and
 * launching an external program.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.IO;
using System.Diagnostics;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public class TefBase
    {
        /// <summary>
        /// Returns at once on a blank path. It creates the missing parent directory so that later
        /// writes there can succeed. After deleting, it checks again and throws if the file is
        /// still present.
        /// </summary>
        public void ApagarEVerificar(String arquivo)
        {
            if (String.IsNullOrWhiteSpace(arquivo)) { return; }

            var vDiretorio = Path.GetDirectoryName(arquivo);
            if (HelperObject.IsNotNull(vDiretorio) && !Directory.Exists(vDiretorio))
            {
                Directory.CreateDirectory(vDiretorio);
            }
            if (System.IO.File.Exists(arquivo)) { System.IO.File.Delete(arquivo); }
            if (System.IO.File.Exists(arquivo))
            {
                throw new Exception("Erro ao apagar o arquivo:" + Environment.NewLine + arquivo);
            }
        }

        public void ExecutarPrograma(String programa)
        {
            // Starts the program without waiting for it to exit.
            Process.Start(programa);
        }
    }
}
