/*
 * Holds one report row for a table account: its number, opening and closing times, status, table,
 * customer CPF, name and mobile, and total.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class ItemMesaContaPermancenciaConsumoRelatorioDto
    {
        public long NumeroMesaConta { get; set; }

        /// <summary>
        /// Computed through HelperDate from the two dates below on every read, so it has no setter
        /// and is never stored.
        /// </summary>
        public double Permanencia { get { return HelperDate.QuantosMinutosEntreDatas(this.DataHoraAbertura, this.DataHoraFechamento); } }

        public DateTime DataHoraAbertura { get; set; } = DateTime.MinValue;

        public DateTime DataHoraFechamento { get; set; } = DateTime.MinValue;

        public string Situacao { get; set; } = string.Empty;

        public int NumeroMesa { get; set; }

        public string PessoaCpf { get; set; } = string.Empty;

        public string PessoaNome { get; set; } = string.Empty;

        public string PessoaCelular { get; set; } = string.Empty;

        public decimal Total { get; set; }
    }
}
