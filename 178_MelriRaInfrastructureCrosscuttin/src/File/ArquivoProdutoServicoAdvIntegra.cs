/*
 * Keeps ProdutoServicoAdvIntegra entries in a list and flushes the lines buffered in the inherited
 * ArquivoTexto to a UTF-8 text file. A flush skips an empty buffer; otherwise it writes the lines
 * in order, then clears the buffer and sets Linhas back to 0 so the next flush starts from new
 * lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class
        ArquivoProdutoServicoAdvIntegra : ArquivoDefault
    {
        private readonly IList<ProdutoServicoAdvIntegra>
            _produtosServicosAdvIntegra =
                new List<ProdutoServicoAdvIntegra>();

        public IList<ProdutoServicoAdvIntegra> ProdutosServicosAdvIntegra =>
            _produtosServicosAdvIntegra;

        public override int Buffer
        {
            get { return 500000; }
        }

        public void AdicionarProdutoServicoAdvIntegra(
            ProdutoServicoAdvIntegra produtoServicoAdvIntegra)
        {
            ProdutosServicosAdvIntegra.Add(produtoServicoAdvIntegra);
        }

        /// <summary>
        /// Unlike its sibling classes, this one does not override Nome, so the file name comes from
        /// ArquivoDefault.
        /// </summary>
        public override void EscreverNoArquivo()
        {
            if (ArquivoTexto.Count == 0)
            {
                return;
            }

            var caminhoArquivo =
                Path.Combine(CaminhoDoArquivo, Nome);
            using (var stream =
                new StreamWriter(System.IO.File.Open(caminhoArquivo,
                        FileMode.OpenOrCreate),
                    Encoding.GetEncoding("UTF-8")))
            {
                foreach (var linha in ArquivoTexto)
                {
                    stream.WriteLine(linha);
                }
            }

            // Runs only after a successful write. If an exception occurs, the buffered lines are
            // kept.
            ArquivoTexto.Clear();
            Linhas = 0;
        }
    }
}
