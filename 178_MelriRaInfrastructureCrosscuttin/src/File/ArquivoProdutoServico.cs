/*
 * Gathers product/service entries in a list and writes the lines held in the inherited
 * ArquivoTexto buffer to a file whose path combines CaminhoDoArquivo with Nome. EscreverNoArquivo
 * returns early on an empty buffer, writes each line in order otherwise, and then clears the
 * buffer and zeroes Linhas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class ArquivoProdutoServico : ArquivoDefault
    {
        /// <summary>
        /// The reference is readonly, but the list is exposed for changes through ProdutosServicos
        /// and is not written by EscreverNoArquivo.
        /// </summary>
        private readonly IList<ProdutoServico> _produtosServicos =
            new List<ProdutoServico>();

        public override string Nome
        {
            get { return "ArquivoProdutosServicos.txt"; }
        }

        public IList<ProdutoServico> ProdutosServicos
        {
            get { return _produtosServicos; }
        }

        public override int Buffer
        {
            get { return 500000; }
        }

        public void AdicionarProdutoServico(ProdutoServico produtoServico)
        {
            ProdutosServicos.Add(produtoServico);
        }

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

            // Reached only after the writer is disposed, so an exception while opening or writing
            // leaves the buffered lines and Linhas in place.
            ArquivoTexto.Clear();
            Linhas = 0;
        }
    }
}
