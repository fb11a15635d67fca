/*
 * Holds one movement record as listed for a seller or technician: type and its description,
 * number, issue date, total, customer name and document, and situation. String properties start
 * empty and their setters throw on null. Tipo is recomputed from TipoMovimentacao on every read.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class HistoricoMovimentacaoVendedorTecnicoDto
    {
        public TipoMovimentacao TipoMovimentacao { get; set; } = TipoMovimentacao.Null;

        /// <summary>
        /// Derived through RetornarDescricao and read-only. With the default TipoMovimentacao.Null,
        /// it shows whatever description that member maps to.
        /// </summary>
        public string Tipo
        {
            get { return this.TipoMovimentacao.RetornarDescricao(); }
        }

        public Int64 Numero { get; set; }

        public DateTime Emissao { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Total is stored as assigned; nothing here computes it from other values.
        /// </summary>
        public decimal Total { get; set; }

        public string NomeCliente
        {
            get { return this.nomeCliente; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.nomeCliente = value;
            }
        }

        public string CpfCnpjCliente
        {
            get { return this.cpfCnpjCliente; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.cpfCnpjCliente = value;
            }
        }

        public string Situacao
        {
            get { return this.situacao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.situacao = value;
            }
        }

        private string nomeCliente = string.Empty;
        private string cpfCnpjCliente = string.Empty;
        private string situacao = string.Empty;
    }
}
