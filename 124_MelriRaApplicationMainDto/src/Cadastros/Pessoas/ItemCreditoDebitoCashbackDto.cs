/*
 * Holds one entry as flat settable properties: a person's reference, name and phone, a decimal
 * value, origin, type, note and a manual flag, plus optional expiry data.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class ItemCreditoDebitoCashbackDto : EntityBaseDto
    {
        public string PessoaReferencia { get; set; } = string.Empty;

        public string PessoaNome { get; set; } = string.Empty;

        public decimal Valor { get; set; }

        public string Origem { get; set; } = string.Empty;

        public bool Manual { get; set; }

        public string PessoaTelefone { get; set; } = string.Empty;

        public string Observacao { get; set; } = string.Empty;

        public string Tipo { get; set; } = string.Empty;

        /// <summary>
        /// Both expiry fields are nullable, so an entry may have no expiry date or day count, and
        /// nothing here keeps the two consistent.
        /// </summary>
        public DateTime? DataValidade { get; set; }

        public int? DiasParaExpirar { get; set; }
    }
}
