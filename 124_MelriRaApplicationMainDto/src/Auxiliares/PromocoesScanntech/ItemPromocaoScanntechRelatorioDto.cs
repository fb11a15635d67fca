/*
 * Holds one item row for a report: number, timestamp, prices, quantity, discount, company and
 * product codes, and promotion identifiers. Every string refuses null and starts empty. The only
 * derived value is the month label, which is computed from DataHora on every read and so follows
 * any later change to the timestamp.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.PromocoesScanntech
{
    using System;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public class ItemPromocaoScanntechRelatorioDto
    {
        public long Numero { get; set; }

        /// <summary>
        /// Stays at DateTime.MinValue until assigned, and that value feeds straight into
        /// MesEmissao.
        /// </summary>
        public DateTime DataHora { get; set; } = DateTime.MinValue;

        public decimal Total { get; set; }

        public decimal PrecoUnitario { get; set; }

        public string Empresa
        {
            get => empresa;
            set => empresa = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string CnpjEmpresa
        {
            get => cnpjEmpresa;
            set => cnpjEmpresa = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string CodigoInterno
        {
            get => codigoInterno;
            set => codigoInterno = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string CodigoBarras
        {
            get => codigoBarras;
            set => codigoBarras = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Formats the current culture's month name and full year, then passes the text through
        /// HelperString.PrimeiraLetraMaiuscula; with an unset DataHora and an en-US culture, the
        /// format step gives "January 0001".
        /// </summary>
        public string MesEmissao => HelperString.PrimeiraLetraMaiuscula(DataHora.ToString(@"MMMM yyyy"));

        public string Descricao
        {
            get => descricao;
            set => descricao = value ?? throw new ArgumentNullException(nameof(value));
        }

        public decimal Quantidade { get; set; }

        public decimal Desconto { get; set; }

        public string IdPromocao
        {
            get => idPromocao;
            set => idPromocao = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string TituloPromocao
        {
            get => tituloPromocao;
            set => tituloPromocao = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string empresa = string.Empty;

        private string cnpjEmpresa = string.Empty;

        private string codigoInterno = string.Empty;

        private string codigoBarras = string.Empty;

        private string descricao = string.Empty;

        private string idPromocao = string.Empty;

        private string tituloPromocao = string.Empty;
    }
}
