/*
 * Reads an e-Pharma sale reply. The first line gives the transaction number and NSU, the second
 * the receipt text, and the third the agreement data.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public class RetornoVendaEPharma : RetornoArquivoPbm, IRetornoVenda
    {
        public override void ComLinhas(IEnumerable<string> retorno)
        {
            base.ComLinhas(retorno);
            var linhas = Retorno.ToArray();
            var primeiraLinha = linhas[0];
            NumeroTransacao = primeiraLinha.CopiarTexto(48, 7).LimparEspacos();
            Nsu = primeiraLinha.CopiarTexto(55, 12).LimparEspacos();
            // On an error status parsing stops here, so the receipt and agreement fields keep
            // their empty defaults. Otherwise at least three lines are required.
            if (Status == Status.Erro)
                return;
            // The receipt lines come joined by '@' in a single reply line.
            ReciboImpressao = linhas[1].Split('@');
            var linhaConvenio = linhas[2];
            // A 22-character line holds a 14-character CNPJ followed by the rule code. Any other
            // length keeps CnpjConvenio empty and takes the rule code from CopiarTexto with the
            // line length.
            if (linhaConvenio.Length == 22)
            {
                CnpjConvenio = linhaConvenio.CopiarTexto(0, 14);
                CodigoRegraNegocioEPharma = linhaConvenio.CopiarTexto(15, 8);
            }
            else
            {
                CodigoRegraNegocioEPharma = linhaConvenio.CopiarTexto(linhaConvenio.Length);
            }
        }
        public string NumeroTransacao { get; protected set; } = string.Empty;
        public string Nsu { get; protected set; } = string.Empty;
        public IEnumerable<string> ReciboImpressao { get; protected set; } = Enumerable.Empty<string>();
        /// <summary>
        /// It has no setter, so this return never lists authorized products.
        /// </summary>
        public IEnumerable<ProdutoAutorizado> ProdutosAutorizados { get; } = Enumerable.Empty<ProdutoAutorizado>();
        public string CnpjConvenio { get; protected set; } = string.Empty;
        public string CodigoRegraNegocioEPharma { get; protected set; } = string.Empty;
    }
}
