/*
 * A flat report row for one manifest, with text fields defaulting to empty strings and every date
 * defaulting to MinValue.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System;

    public class RomaneioConhecimentoTransporteEletronicoRelatorioDto
    {
        private string observacao = string.Empty;
        private string motorista = string.Empty;
        private string placa = string.Empty;

        public long Numero { get; set; }

        public DateTime DataChegada { get; set; } = DateTime.MinValue;

        public DateTime DataSaida { get; set; } = DateTime.MinValue;

        public string Observacao
        {
            get => observacao;
            set => observacao = value;
        }

        public string Motorista
        {
            get => motorista;
            set => motorista = value;
        }

        public string Placa
        {
            get => placa;
            set => placa = value;
        }

        /// <summary>
        /// A date kept apart from DataChegada and DataSaida; nothing here sets it from them.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.MinValue;
    }
}
