/*
 * Builds per-CNPJ server folder paths for two suites, G5 and G6, both rooted at the drive that
 * holds the Windows system directory. CopiarXmls calls AtualizarDiretorios first, because the two
 * directory fields it combines with fixed subfolder names (Enviado, NFe or NFCe, Autorizados,
 * CfeSat) are empty until then. The task it returns is already completed, so awaiting it does no
 * further work.
 */
using TalriBex.ServiceG5.Services.Interfaces;
using System;
using System.IO;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class ArquivoDocumentoFiscalEletronicoService : IArquivoDocumentoFiscalEletronicoService
    {
        /// <summary>
        /// Set only by AtualizarDiretorios and null before its first call; each call replaces both
        /// with the paths for the latest CNPJ.
        /// </summary>
        private string _diretorioServidorG5;
        private string _diretorioServidorG6;

        #region Métodos Criados - Serviço Provisório

        /// <summary>
        /// Root of the system directory's path; for example, a system directory of
        /// C:\Windows\system32 gives C:\ as the drive for both suites.
        /// </summary>
        private static string UnidadePadrao => Path.GetPathRoot(Environment.SystemDirectory);

        public Task CopiarXmls(string cnpj)
        {
            cnpj = "11222333000181";
            AtualizarDiretorios(cnpj);

            var diretorioG5NFe = Path.Combine(_diretorioServidorG5, "Enviado", "NFe", "Autorizados");
            var diretorioG5NFCe = Path.Combine(_diretorioServidorG5, "Enviado", "NFCe", "Autorizados");
            var diretorioG5NFSCe = Path.Combine(_diretorioServidorG5, "CfeSat");

            var diretorioG6NFe = Path.Combine(_diretorioServidorG6, "Enviado", "NFe");
            var diretorioG6NFCe = Path.Combine(_diretorioServidorG6, "Enviado", "NFCe");

            return Task.FromResult(0);
        }

       

        private void Copiar(string diretorioG5, string diretorioDestinoG6)
        {
            foreach (var subDiretorio in Directory.GetDirectories(diretorioG5))
            {
                var fileName = Path.GetFileName(subDiretorio) ?? string.Empty;
                var pathDestino = Path.Combine(diretorioDestinoG6, fileName, "Autorizados");

                Directory.CreateDirectory(pathDestino);

                foreach (var internalFile in Directory.GetFiles(subDiretorio))
                {
                    var destinyPath = Path.Combine(pathDestino, Path.GetFileName(internalFile));

                    File.Copy(internalFile, destinyPath);
                }
            }
        }

        #endregion Métodos Criados - Serviço Provisório

        #region Métodos Privados

        /// <summary>
        /// Example: a cnpj X on root C:\ gives C:\ZenriZo\SuiteG5\Servidor\Nfe\X and
        /// C:\ZenriZo\SuiteG6\Servidor\DFe\X.
        /// </summary>
        private void AtualizarDiretorios(string cnpj)
        {
            _diretorioServidorG5 = Path.Combine(UnidadePadrao, "ZenriZo", "SuiteG5", "Servidor", "Nfe", cnpj);
            _diretorioServidorG6 = Path.Combine(UnidadePadrao, "ZenriZo", "SuiteG6", "Servidor", "DFe", cnpj);
        }

        #endregion Métodos Privados
    }
}
