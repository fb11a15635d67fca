/*
 * Data carrier for an issued sale receipt: issuer, customer, delivery address, totals, lists of
 * items, payments and ObsFisco observations, and the raw XML. The three lists start empty, so they
 * are non-null unless replaced. Helpers renumber items, merge the separate date and time fields,
 * and assemble the pipe-separated QR code text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class CFeDto : CFeBaseDto
    {
        public int NumeroCaixa { get; set; }

        public string AssinaturaAplicativoComercial { get; set; }

        public string CnpjEmitente { get; set; }

        public string IeEmitente { get; set; }

        public string ImEmitente { get; set; }

        public string DocumentoCliente { get; set; }

        public string NomeCliente { get; set; }

        public string ChaveAcesso { get; set; }

        public string NumeroSerie { get; set; }

        public int NumeroExtrato { get; set; }

        public DateTime DataEmissao { get; set; }

        public DateTime HoraEmissao { get; set; }

        public string AssinaturaQrCode { get; set; }

        public string FantasiaEmitente { get; set; }

        public string NomeEmitente { get; set; }

        public string LogradouroEmitente { get; set; }

        public string NumeroEmitente { get; set; }

        public string ComplementoEmitente { get; set; }

        public string BairroEmitente { get; set; }

        public string MunicipioEmitente { get; set; }

        public string CepEmitente { get; set; }

        public string LogradouroEntrega { get; set; }

        public string NumeroEntrega { get; set; }

        public string ComplementoEntrega { get; set; }

        public string BairroEntrega { get; set; }

        public string MunicipioEntrega { get; set; }

        public string UfEntrega { get; set; }

        public decimal TotalBruto { get; set; }

        public decimal DescontoSubtotal { get; set; }

        public decimal AcrescimoSubtotal { get; set; }

        public decimal Total { get; set; }

        public decimal ValorRecebido { get; set; }

        public decimal Troco { get; set; }

        public InfAdicDto InformacaoAdicional { get; set; }

        public List<DetDto> Produtos { get; set; } = new List<DetDto>();

        public List<PgtoDto> Pagamentos { get; set; } = new List<PgtoDto>();

        public List<ObsFiscoDto> ObservacoesFisco { get; set; } = new List<ObsFiscoDto>();

        public string XmlTexto { get; set; }

        /// <summary>
        /// Numbers items 1 to n in their current list order, overwriting any earlier NumeroItem. No
        /// sorting happens here, so Produtos must be reordered beforehand if needed. With three
        /// items they become 1, 2 and 3; an empty list is left alone.
        /// </summary>
        public void ReNumerarItens()
        {
            var itensOrdenados = Produtos;

            for (var i = 0; i < itensOrdenados.Count; i++)
            {
                itensOrdenados[i].NumeroItem = i + 1;
            }
        }

        /// <summary>
        /// Takes year, month and day from DataEmissao and hour, minute and second from HoraEmissao;
        /// milliseconds are dropped and Kind is Unspecified.
        /// </summary>
        public DateTime DataHoraEmissao => new DateTime(DataEmissao.Year, DataEmissao.Month, DataEmissao.Day,
            HoraEmissao.Hour, HoraEmissao.Minute, HoraEmissao.Second);

        /// <summary>
        /// Joins five parts with |: the key from ExtrairChaveDfe, the 14-digit timestamp
        /// yyyyMMddHHmmss, the amount, the customer document after RemoveCaracteresAlfanumerico,
        /// and AssinaturaQrCode.
        /// </summary>
        public string RetornarInformacaoQrCode()
        {
            var chaveConsulta = ChaveAcesso.ExtrairChaveDfe();
                
            var dataHora = DataEmissao.ToString("yyyyMMdd") +
                           HoraEmissao.ToString("HHmmss");

            // The amount uses two decimals and a dot separator in any culture. When Total is zero
            // or negative, ValorRecebido is used instead: Total 0 with ValorRecebido 12.5 gives
            // 12.50, and Total 25 gives 25.00.
            var valorTotal = Total > 0
                ? Total.ToString("F2", CultureInfo.InvariantCulture)
                : ValorRecebido.ToString("F2", CultureInfo.InvariantCulture);

            var cpf = DocumentoCliente.RemoveCaracteresAlfanumerico();

            var assinaturaQrCode = AssinaturaQrCode;

            var informacaoQrCode =
                $"{chaveConsulta}|{dataHora}|{valorTotal}|{cpf}|{assinaturaQrCode}";

            return informacaoQrCode;
        }
    }
}
