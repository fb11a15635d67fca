/*
 * Lets the user pick a return file in a WPF open-file dialog and turns each line except the first
 * into a RegistroRetornoProdutoServico, which Registros exposes.
 */
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Microsoft.Win32;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class ArquivoRetornoProdutoServico
    {
        private readonly RegistroRetornoProdutoServico[] _registros;
        
        public static ArquivoRetornoProdutoServico Criar()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // ShowDialog returns a nullable bool, so only an explicit false, such as a cancel,
            // returns null here.
            if (openFileDialog.ShowDialog() == false)
                return null;

            return new ArquivoRetornoProdutoServico(caminhoArquivo: openFileDialog.FileName);
        }

        protected ArquivoRetornoProdutoServico(string caminhoArquivo)
        {
            var linhas = HelperIEnumerable.ToListEmptyWhenNull(System.IO.File.ReadAllLines(caminhoArquivo));
            // The first line is removed unconditionally, so the file needs at least one line.
            linhas.RemoveAt(0);

            _registros = linhas.Select(RegistroRetornoProdutoServico.Criar).ToArray();
        }

        public RegistroRetornoProdutoServico[] Registros  { get{ return _registros; } }
    }
}
