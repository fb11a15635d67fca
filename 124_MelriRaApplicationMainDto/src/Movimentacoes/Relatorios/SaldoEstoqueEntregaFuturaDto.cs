/*
 * Describes one row of a future-delivery stock balance report, tying a person and a product to a
 * document, a movement type, a CFOP and several quantities. The caller sets the stored values;
 * four read-only properties derive the line balance, the document label, a numeric internal code
 * and the client label from them on every read.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class SaldoEstoqueEntregaFuturaDto 
    {
        public string PessoaReferencia { get; set; } = string.Empty;
        public string NomePessoa { get; set; } = string.Empty;
        public string CpfCnpjPessoa { get; set; } = string.Empty;
        public string ProdutoServicoEmpresaReferencia { get; set; } = string.Empty;
        public string CodigoInterno { get; set; } = string.Empty;
        public string DescricaoProduto { get; set; } = string.Empty;
        public string Unidade { get; set; } = string.Empty;
        public long Numero {get;set;}
        public string Serie {get;set;} = string.Empty;
        public DateTime DataEmissao {get;set;} = DateTime.MinValue;
        public string TipoMovimento {get;set;} = string.Empty;
        public int Cfop { get; set; }
        public decimal Quantidade { get; set; }
        public decimal SaldoCorrente { get; set; }
        public decimal QuantidadeVendida {get;set;}
        public decimal QuantidadeEntregue {get;set;}
        /// <summary>
        /// Recomputed on each read: sold 10 and delivered 4 gives 6. If more was delivered than
        /// sold, the result is negative.
        /// </summary>
        public decimal SaldoLinha {get{return QuantidadeVendida - QuantidadeEntregue;}}
        public decimal EstoqueDisponivel {get;set;}
        public decimal SaldoCobertura {get;set;}
       
        /// <summary>
        /// Numero 123 with Serie "1" gives "123/1"; an empty or null series gives "123".
        /// </summary>
        public string Documento { get { return !string.IsNullOrEmpty(Serie) ? $@"{Numero}/{Serie}" : Numero.ToString(); } }
        /// <summary>
        /// Code "0457" gives 457; a non-numeric, empty or out-of-range code gives 0, which looks
        /// the same as a real zero.
        /// </summary>
        public long CodigoInternoNumerico { get { return long.TryParse(CodigoInterno, out long codigoInternoNumerico) ? codigoInternoNumerico : 0; } }
        /// <summary>
        /// Adds " - " and the CPF/CNPJ only when that value is not empty.
        /// </summary>
        public string ClienteTexto { get { return !string.IsNullOrEmpty(CpfCnpjPessoa) ? $@"{NomePessoa} - {CpfCnpjPessoa}" : NomePessoa; } }
    }

}
