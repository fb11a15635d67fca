using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using System;

namespace TalriBex.ServiceDfe.Objects.PagamentosRecebimentos
{
    /// <summary>
    /// One row of the imported file, keyed by Numero, Modelo, Tipo and 1-based Ordem to the
    /// installments built from the documents.
    /// </summary>
    public class PagarReceberArquivo
    {
        /// <summary>
        /// Gets and sets Numero.
        /// </summary>
        public string Numero { get; set; }
        /// <summary>
        /// Gets and sets Ordem.
        /// </summary>
        public int Ordem { get; set; }
        /// <summary>
        /// Gets and sets Modelo.
        /// </summary>
        public string Modelo { get; set; }
        /// <summary>
        /// Gets and sets Tipo.
        /// </summary>
        public TipoPagamentoRecebimento Tipo { get; set; }
        /// <summary>
        /// Gets and sets Date Emissao.
        /// </summary>
        public DateTime DataEmissao { get; set; }
        /// <summary>
        /// Gets and sets Data Vencimento.
        /// </summary>
        public DateTime DataVencimento { get; set; }
        /// <summary>
        /// Gets and sets Valor.
        /// </summary>
        public decimal Valor { get; set; }
        /// <summary>
        /// Gets and sets boolean Quitado.
        /// </summary>
        public bool Quitado { get; set; }
        /// <summary>
        /// Gets and sets Data Recebimento.
        /// </summary>
        public DateTime DataRecebimento { get; set; }
        /// <summary>
        /// Gets and sets Valor Quitado.
        /// </summary>
        public decimal ValorQuitado { get; set; }
        /// <summary>
        /// Gets and sets boolean Cancelado.
        /// </summary>
        public bool Cancelado { get; set; }
    }
}
