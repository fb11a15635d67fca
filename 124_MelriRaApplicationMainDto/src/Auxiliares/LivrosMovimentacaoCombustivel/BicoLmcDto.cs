/*
 * Holds one nozzle's figures as plain settable values: integer identifiers and decimal amounts,
 * with no validation or derived values apart from the single reference string.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel
{
    using System;

    public class BicoLmcDto
    {
        public string BicoReferencia
        {
            get => bicoReferencia;
            // Rejects null, so the getter always yields a string, which starts out empty.
            set => bicoReferencia = value ?? throw new ArgumentNullException(nameof(value));
        }

        public int NumeroTanque { get; set; }

        public int Numero { get; set; }

        public decimal PrecoUnitario { get; set; }

        public decimal EncerranteInicial { get; set; }

        public decimal EncerranteFinal { get; set; }

        public decimal VolumeAfericoes { get; set; }

        public decimal VolumeVendido { get; set; }

        public decimal ValorVolumeVendas { get; set; }

        private string bicoReferencia = string.Empty;
    }
}
