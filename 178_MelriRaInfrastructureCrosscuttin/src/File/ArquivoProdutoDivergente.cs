/*
 * Collects divergent products in a list and flushes the text lines buffered in the inherited
 * ArquivoTexto to a file named by Nome inside CaminhoDoArquivo. A flush with an empty buffer does
 * nothing; otherwise every buffered line is written in order, and then the buffer is emptied and
 * Linhas is reset to 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class ArquivoProdutoDivergente : ArquivoDefault
    {
        /// <summary>
        /// Separate from ArquivoTexto: AdicionarProduto only appends here, and EscreverNoArquivo
        /// never reads this list.
        /// </summary>
        private readonly IList<ProdutoDivergente> _produtos =
            new List<ProdutoDivergente>();

        public override string Nome
        {
            get { return "ArquivoProdutosDivergentes.txt"; }
        }

        public IList<ProdutoDivergente> Produtos
        {
            get { return _produtos; }
        }

        public override int Buffer
        {
            get { return 500000; }
        }

        public void AdicionarProduto(ProdutoDivergente produtoServico)
        {
            Produtos.Add(produtoServico);
        }

        public override void EscreverNoArquivo()
        {
            if (ArquivoTexto.Count == 0)
            {
                return;
            }

            var caminhoArquivo =
                Path.Combine(CaminhoDoArquivo, Nome);
            // OpenOrCreate creates the file when it is missing, and the using block disposes the
            // writer before the buffer is cleared.
            using (StreamWriter stream =
                new StreamWriter(System.IO.File.Open(caminhoArquivo,
                        FileMode.OpenOrCreate),
                    Encoding.GetEncoding("UTF-8")))
            {
                foreach (var linha in ArquivoTexto)
                {
                    stream.WriteLine(linha);
                }
            }

            ArquivoTexto.Clear();
            Linhas = 0;
        }
    }
}
