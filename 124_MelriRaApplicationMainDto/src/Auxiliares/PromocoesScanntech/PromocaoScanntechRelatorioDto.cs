/*
 * Holds one report header with its number, timestamp, total, Pdv number, person text and
 * simplified item rows. Strings refuse null and start empty.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.PromocoesScanntech
{
    using System;
    using System.Collections.Generic;

    public class PromocaoScanntechRelatorioDto
    {
        /// <summary>
        /// Kept as free text rather than a flag, so the report shows whatever string the caller
        /// assigns.
        /// </summary>
        public string Cancelada
        {
            get => cancelada;
            set => cancelada = value ?? throw new ArgumentNullException(nameof(value));
        }

        public long Numero { get; set; }

        public DateTime DataHora { get; set; } = DateTime.MinValue;

        public decimal Total { get; set; }

        public int Pdv { get; set; }

        public string PessoaToText
        {
            get => pessoaToText;
            set => pessoaToText = value ?? throw new ArgumentNullException(nameof(value));
        }

        public IEnumerable<ItemPromocaoScanntechSimplificadoRelatorioDto> Itens
        {
            get => itens;
            set => itens = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string cancelada = string.Empty;

        private string pessoaToText = string.Empty;

        /// <summary>
        /// Each instance gets its own empty List, so the default can be enumerated at once, while
        /// assigning null is refused.
        /// </summary>
        private IEnumerable<ItemPromocaoScanntechSimplificadoRelatorioDto> itens = new List<ItemPromocaoScanntechSimplificadoRelatorioDto>();
    }
}
