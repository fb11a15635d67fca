/*
 * Carries one summary row for a report: account number, situation, table number, customer CPF,
 * name and cell phone, total and timestamp. String fields start empty, and both DateTime
 * properties start at DateTime.MinValue. A fresh instance therefore has no null members until a
 * setter assigns one.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class ItemMesaContaRelatorioResumoDto
    {
        string situacao = string.Empty;
        string pessoaCpf = string.Empty;
        string pessoaNome = string.Empty;
        string pessoaCelular = string.Empty;
        string usuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = string.Empty;

        public long NumeroMesaConta { get; set; }
        public string Situacao
        {
            get => situacao;
            set => situacao = value;
        }
        public int NumeroMesa { get; set; }
        public string PessoaCpf
        {
            get => pessoaCpf;
            set => pessoaCpf = value;
        }
        public string PessoaNome
        {
            get => pessoaNome;
            set => pessoaNome = value;
        }
        public string PessoaCelular
        {
            get => pessoaCelular;
            set => pessoaCelular = value;
        }
        public decimal Total { get; set; }
        public DateTime DataHora { get; set; } = DateTime.MinValue;
        /// <summary>
        /// The flag, the user string and the timestamp below describe the same cancellation.
        /// Nothing here keeps them consistent, so a false flag can sit beside a filled user or
        /// date.
        /// </summary>
        public bool CanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta { get; set; }
        public string UsuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta
        {
            get => this.usuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta;
            set => this.usuarioCancelouDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta = value;
        }
        public DateTime DataHoraCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta { get; set; } = DateTime.MinValue;
    }
}
