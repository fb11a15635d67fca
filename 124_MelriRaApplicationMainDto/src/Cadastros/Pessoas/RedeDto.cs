/*
 * A card network entry with its description, digital wallet flag, credit and debit flags (both
 * defaulting to true) and its fee table.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class RedeDto
    {
        public bool CarteiraDigital { get; set; }

        private string descricao = string.Empty;
        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        public bool IsCredito { get; set; } = true;

        public bool IsDebito { get; set; } = true;

        /// <summary>
        /// Starts as an empty sequence typed as TaxaDtoNull, which can be assigned here through
        /// IEnumerable covariance.
        /// </summary>
        private IEnumerable<TaxaDto> taxas = Enumerable.Empty<TaxaDtoNull>();
        public IEnumerable<TaxaDto> Taxas
        {
            get { return taxas; }
            set { taxas = value; }
        }
    }
}
