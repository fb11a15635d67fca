using System;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Habilitacao
{
    /// <summary>
    /// The licence file's data as last loaded (the domain's Habilitacao publishes it here), and the
    /// dates it holds for a serial. Nothing here decides that a licence is valid: with no file
    /// loaded, or a serial the file does not hold, the dates are refused.
    /// </summary>
    public static class DadosHabilitacao
    {
        public static DadosArquivoHabilitacao DadosArquivoHabilitacao { get; set; }

        /// <summary>
        /// The date up to which the company with this serial was last validated.
        /// </summary>
        public static DateTime ObterDataValidacao(string serial)
        {
            return ObterEmpresaPorSerial(serial).DataValidacao;
        }

        /// <summary>
        /// The date after which the company with this serial is blocked.
        /// </summary>
        public static DateTime ObterDataLimite(string serial)
        {
            return ObterEmpresaPorSerial(serial).DataLimite;
        }

        /// <summary>
        /// The head office holds the file's serial; each branch holds its own.
        /// </summary>
        private static InformacaoEmpresa ObterEmpresaPorSerial(string serial)
        {
            var dados = DadosArquivoHabilitacao;

            if (dados == null)
                throw new InvalidOperationException("Arquivo de habilitação não carregado.");

            if (dados.Matriz != null && dados.Serial == serial)
                return dados.Matriz;

            var filial = dados.Filiais?.FirstOrDefault(f => f.Serial == serial && f.Empresa != null);

            if (filial == null)
                throw new InvalidOperationException(string.Format("Serial {0} não encontrado no arquivo de habilitação.", serial));

            return filial.Empresa;
        }
    }
}
