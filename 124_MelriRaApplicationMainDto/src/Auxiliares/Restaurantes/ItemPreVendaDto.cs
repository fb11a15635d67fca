/*
 * Holds one pre-sale entry: its number, date and time, customer CPF, name and mobile, and total.
 * Strings default to empty.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
    public class ItemPreVendaDto
    {
        public long Numero { get; set; }

        public DateTime DataHora { get; set; } = DateTime.MinValue;

        public string PessoaCpf { get; set; } = string.Empty;

        public string PessoaNome { get; set; } = string.Empty;

        public string PessoaCelular { get; set; } = string.Empty;

        public decimal Total { get; set; }
    }
}
