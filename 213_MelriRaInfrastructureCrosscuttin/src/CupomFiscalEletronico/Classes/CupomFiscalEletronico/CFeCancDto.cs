/*
 * Flat record of a cancellation as read back from its XML, filled by
 * CFeCancProjections.ProjectedAsCFeCancDto; Morfar reads only the signature, access key and
 * checkout number from it.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class CFeCancDto : CFeBaseDto
    {
        public int NumeroCaixa { get; set; }

        public string AssinaturaAplicativoComercial { get; set; }

        /// <summary>
        /// Projection fills this from the cancellation's own Id, while Morfar sends it as the key
        /// of the receipt to cancel.
        /// </summary>
        public string ChaveAcesso { get; set; }

        public string NumeroSerie { get; set; }

        public int NumeroExtrato { get; set; }

        public DateTime DataEmissao { get; set; }

        /// <summary>
        /// Date and time arrive as separate values, from dEmi and hEmi.
        /// </summary>
        public DateTime HoraEmissao { get; set; }

        public string AssinaturaQrCode { get; set; }

        public decimal Total { get; set; }

        public string CnpjEmitente { get; set; }

        public string IeEmitente { get; set; }

        public string ImEmitente { get; set; }

        public string FantasiaEmitente { get; set; }

        public string NomeEmitente { get; set; }

        public string LogradouroEmitente { get; set; }

        public string NumeroEmitente { get; set; }

        public string ComplementoEmitente { get; set; }

        public string BairroEmitente { get; set; }

        public string MunicipioEmitente { get; set; }

        public string CepEmitente { get; set; }

        public string DocumentoCliente { get; set; }

        public InfAdicDto InformacaoAdicional { get; set; }

        public string ChaveAcessoCfeCancelado { get; set; }

        /// <summary>
        /// Raw XML the DTO was projected from.
        /// </summary>
        public string XmlTexto { get; set; }
    }
}
