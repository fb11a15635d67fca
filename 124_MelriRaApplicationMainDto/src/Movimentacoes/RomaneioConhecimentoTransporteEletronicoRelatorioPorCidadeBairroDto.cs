/*
 * A report row linking a manifest number to one referenced document's amount and its payer's name,
 * city and district, with a combined city and district label.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System;

    public class RomaneioConhecimentoTransporteEletronicoRelatorioPorCidadeBairroDto
    {
        private string nomeTomador = string.Empty;
        private string municipioTomador = string.Empty;
        private string bairroTomador = string.Empty;

        public long NumeroRomaneio { get; set; }

        public long NumeroDocumento { get; set; }

        public string NomeTomador
        {
            get => nomeTomador;
            set => nomeTomador = value;
        }

        public string MunicipioTomador
        {
            get => municipioTomador;
            set => municipioTomador = value;
        }

        public string BairroTomador
        {
            get => bairroTomador;
            set => bairroTomador = value;
        }

        public decimal Valor { get; set; }

        /// <summary>
        /// The city comes first: "X" and "Y" give "X, Y". With both left at their empty defaults,
        /// the result is ", ".
        /// </summary>
        public string CidadeBairroTomadorToText => string.Format("{0}, {1}", MunicipioTomador, BairroTomador);

        public DateTime DataChegada { get; set; } = DateTime.MinValue;

        public DateTime DataSaida { get; set; } = DateTime.MinValue;
    }
}
