/*
 * Lets the user pick a file in a dialog and loads it into an array of return records. The first
 * line is dropped as a header, and each remaining line becomes one record in file order.
 */
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Microsoft.Win32;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class ArquivoRetornoProdutoServicoAdvIntegra
    {
        private readonly RegistroRetornoProdutoServicoAdvIntegra[] registros;

        public static ArquivoRetornoProdutoServicoAdvIntegra Criar()
        {
            var abrirArquivo = new OpenFileDialog();
            var result = abrirArquivo.ShowDialog();
            return result == false ? null : new ArquivoRetornoProdutoServicoAdvIntegra(abrirArquivo.FileName);
        }
        
        protected ArquivoRetornoProdutoServicoAdvIntegra(string caminhoArquivo)
        {
            var linhas = System.IO.File.ReadAllLines(caminhoArquivo).ToListEmptyWhenNull();
            // Every file is assumed to start with a header, so record parsing begins at the second
            // line.
            linhas.RemoveAt(0); //Remove linha do Cabecalho do Arquivo

            // Each remaining line is passed to RegistroRetornoProdutoServicoAdvIntegra.Criar,
            // which keeps the records in the same order as the lines.
            registros = linhas.Select(RegistroRetornoProdutoServicoAdvIntegra.Criar).ToArray();
        }

	    public RegistroRetornoProdutoServicoAdvIntegra[] Registros => registros;
    }
}
