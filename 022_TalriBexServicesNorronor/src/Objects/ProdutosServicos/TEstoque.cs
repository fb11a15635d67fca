/*
 * Holds a raw stock row whose lowercase properties carry stored values. It feeds ProdutoServico,
 * the federal tax list and the state tax grouping. Flags are true only for "sim" compared after
 * lowercasing, and the CFOP defaults to 5102 when empty.
 */
using System;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class TEstoque {
        public int controle { get; set; }
        public string produto { get; set; }
        public string codbarras { get; set; }
        public string unidade { get; set; }
        public decimal precocusto { get; set; }
        public decimal customedio { get; set; }
        public decimal precovenda { get; set; }
        public string grupo { get; set; }
        public string obs { get; set; }
        /// <summary>
        /// This one weight becomes both gross and net weight in ProdutoServico.
        /// </summary>
        public decimal peso { get; set; }
        public DateTime datahoracadastro { get; set; }
        public decimal qtdeminima { get; set; }
        public decimal qtdemaxima { get; set; }
        public string ativo { get; set; }
        public string ncm { get; set; }
        public string iat { get; set; }
        public string ippt { get; set; }
        public string csosn { get; set; }
        public string pesado { get; set; }
        /// <summary>
        /// Together with csosn and Cfop it forms the state grouping key. A positive rate also gives
        /// that group a 100 percent base.
        /// </summary>
        public decimal aliquotaicmsecf { get; set; }
        public string codaplicacaoproduto { get; set; }
        public int diasvalidadeproduto { get; set; }
        public string descricaocomplementar { get; set; }
        public string referencia { get; set; }
        public decimal percmaximodesconto { get; set; }
        public decimal perccomissao { get; set; }
        public string cfop { get; set; }
        public string cest { get; set; }
        public decimal qtdereal { get; set; }
        
        public bool Ativo => ativo.ToLower().Equals("sim");
        public bool Pesavel => pesado.ToLower().Equals("sim");
        /// <summary>
        /// The parsed value, not the raw cfop text, enters the state grouping key. Rows with an
        /// empty cfop therefore group with rows holding an explicit 5102.
        /// </summary>
        public int Cfop => cfop.IsNotNullOrEmpty() ? cfop.ToInt() : 5102;
        
        /// <summary>
        /// A blank IPI, PIS or COFINS code becomes the direction's isenta CST in
        /// TributacaoFederalLista. An empty classification code becomes 999.
        /// </summary>
        public string codtributacaoipi { get; set; }
        public string codigoenquadramentoipi { get; set; }
        public decimal percipi { get; set; }
        public string codtributacaopis { get; set; }
        public decimal percpis { get; set; }
        public string codtributacaocofins { get; set; }
        public decimal perccofins { get; set; }
    }
}
