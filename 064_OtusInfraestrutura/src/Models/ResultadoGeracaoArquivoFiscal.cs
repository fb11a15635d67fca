/*
 * Carries the name and the text lines of a generated fiscal file.
 */
using System.Collections.Generic;

namespace Otus.Infraestrutura.Models
{
    public class ResultadoGeracaoArquivoFiscal
    {
        public ResultadoGeracaoArquivoFiscal(string nomeArquivo, IEnumerable<string> linhas)
        {
            NomeArquivo = nomeArquivo;
            // The sequence is stored as given, without copying.
            Linhas = linhas;
        }

        public string NomeArquivo { get; }
        public IEnumerable<string> Linhas { get; }
    }
}
