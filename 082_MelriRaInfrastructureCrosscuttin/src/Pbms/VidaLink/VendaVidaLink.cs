/*
 * Builds the VidaLink sale request. It has a header line with the sequence, function "13", PDV,
 * fiscal document number and authorization, followed by one line per sold product taken from each
 * product's Obter result.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink
{
    public class VendaVidaLink : ArquivoPbm<VendaVidaLink, RetornoVendaVidaLink>
    {
        public string NumeroAutorizacao { get; protected set; }
        public int NumeroPdv { get; protected set; }
        public long NumeroDocumentoFiscal { get; protected set; }
        public IEnumerable<IProdutoVendido> ProdutosVendidos { get; protected set; }

        public override string Funcao => "13";

        public VendaVidaLink ComNumeroAutorizacao(string numeroAutorizacao)
        {
            // Left-padded with zeros to 12 characters, so "987" becomes "000000000987". Longer
            // values are kept whole.
            NumeroAutorizacao = numeroAutorizacao.PadLeft(12, '0');
            return this;
        }

        public VendaVidaLink ComNumeroPdv(int numeroPdv)
        {
            NumeroPdv = numeroPdv;
            return this;
        }

        public VendaVidaLink ComNumeroCupomFiscal(long numeroCupomFiscal)
        {
            NumeroDocumentoFiscal = numeroCupomFiscal;
            return this;
        }

        public VendaVidaLink ComProdutosVendidos(IEnumerable<IProdutoVendido> produtosVendidos)
        {
            ProdutosVendidos = produtosVendidos;
            return this;
        }

        protected override IEnumerable<string> ObterArquivo()
        {
            var arquivo = new List<string>();
            // With PDV 5 and document 1234, the line is the sequence, "13", "0005", "001234" and
            // the padded authorization. A PDV above 9999 or a document above 999999 keeps its
            // extra digits and makes the line longer.
            arquivo.Add(NumeroSequencial + Funcao + NumeroPdv.ToString("0000") + NumeroDocumentoFiscal.ToString("000000") + NumeroAutorizacao);
            // ProdutosVendidos must be set, because a null list makes Select throw
            // ArgumentNullException. Each Obter result must expose a string Conteudo.
            arquivo.AddRange(ProdutosVendidos.Select(x => (string)((dynamic)x.Obter()).Conteudo));
            return arquivo;
        }
    }
}
