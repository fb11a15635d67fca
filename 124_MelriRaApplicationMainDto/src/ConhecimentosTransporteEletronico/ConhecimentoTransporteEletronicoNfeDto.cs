/*
 * Describes one referenced document: identification, dates, ICMS totals, weight and access key, or
 * a free-text other document flagged by IsOutros. IsNfe and IsNf classify it from IsOutros and
 * Modelo.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class ConhecimentoTransporteEletronicoNfeDto
    {
        public string Modelo
        {
            get => modelo;
            set => modelo = value;
        }

        public string Serie
        {
            get => serie;
            set => serie = value;
        }

        public long Numero { get; set; }
        /// <summary>
        /// DateTime.Now keeps the time of day, while DataPrevistaEntrega below uses DateTime.Today,
        /// midnight of the current local date.
        /// </summary>
        public DateTime DataEmissao { get; set; } = DateTime.Now;
        public decimal ValorBaseCalculoIcms { get; set; }
        public decimal ValorTotalIcms { get; set; }
        public decimal ValorBaseCalculoIcmsSt { get; set; }
        public decimal ValorTotalIcmsSt { get; set; }
        public decimal ValorTotalProdutos { get; set; }
        public decimal ValorTotalNota { get; set; }
        public int CfopPredominante { get; set; }
        public decimal PesoTotal { get; set; }

        public string ChaveAcesso
        {
            get => chaveAcesso;
            set => chaveAcesso = value;
        }

        public DateTime DataPrevistaEntrega { get; set; } = DateTime.Today;

        public string PinSuframa
        {
            get => pinSuframa;
            set => pinSuframa = value;
        }

        public TipoDocumentoOriginario TipoDocumentoOriginario { get; set; }

        public string DescricaoOutros
        {
            get => descricaoOutros;
            set => descricaoOutros = value;
        }

        public bool IsOutros { get; set; }
        /// <summary>
        /// When IsOutros is false exactly one of IsNfe and IsNf is true: Modelo "55" gives IsNfe,
        /// any other value such as "1" gives IsNf; when IsOutros is true both are false. The
        /// comparison is ordinal and case-sensitive, and Modelo must not be null.
        /// </summary>
        public bool IsNfe => !IsOutros && Modelo.Equals("55");
        public bool IsNf => !IsOutros && !Modelo.Equals("55");

        private string modelo = string.Empty;
        private string serie = string.Empty;
        private string chaveAcesso = string.Empty;
        private string pinSuframa = string.Empty;
        private string descricaoOutros = string.Empty;
    }
}
