/*
 * Reads an e-Pharma consultation reply. The first line carries the balance, NSU and balance
 * validity at fixed offsets, and every following line becomes a ProdutoAutorizadoEPharma. Most
 * IRetornoConsulta members return fixed empty values.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public class RetornoConsultaEPharma : RetornoArquivoPbm, IRetornoConsulta
    {
        public override void ComLinhas(IEnumerable<string> retorno)
        {
            // The base call fills Retorno, which must hold at least one line or First throws. The
            // first line must also reach offset 67.
            base.ComLinhas(retorno);
            var primeiraLinha = Retorno.First();
            // Seven digits with two implied decimals, so "0004590" becomes 45.90.
            Saldo = primeiraLinha.Substring(48, 7).Insert(5, ",").ToDecimal();
            Nsu = primeiraLinha.Substring(55, 12).LimparEspacos();
            ValidadeSaldoMesAno = primeiraLinha.Substring(67, primeiraLinha.Length - 67).LimparEspacos();
            var linhas = Retorno.ToArray();
            var listaProdutosAutorizados = new List<ProdutoAutorizadoEPharma>();
            // Starting at 1 skips the header line, so a reply with only the header leaves the
            // product list empty.
            for (var i = 1; i < linhas.Length; i++)
            {
                listaProdutosAutorizados.Add(new ProdutoAutorizadoEPharma(linhas[i]));
            }
            ProdutosAutorizados = listaProdutosAutorizados;
        }
        public decimal Saldo { get; protected set; }
        public string Nsu { get; protected set; } = string.Empty;
        public IEnumerable<ProdutoAutorizado> ProdutosAutorizados { get; protected set; } = Enumerable.Empty<ProdutoAutorizado>();
        public string ValidadeSaldoMesAno { get; protected set; } = string.Empty;

        #region Implementacoes IRetornoConsulta

        /// <summary>
        /// The NSU doubles as the authorization number.
        /// </summary>
        public string NumeroAutorizacao => Nsu;
        public string CnpjConvenio => string.Empty;
        public TipoPbm TipoPbm => TipoPbm.EPharma;
        public bool NaoPermiteAdicionarProdutos => false;
        public string Operadora => string.Empty;
        public string CnpjEstabelecimento => string.Empty;
        public string DadosComplementares => string.Empty;
        #endregion
    }
}
