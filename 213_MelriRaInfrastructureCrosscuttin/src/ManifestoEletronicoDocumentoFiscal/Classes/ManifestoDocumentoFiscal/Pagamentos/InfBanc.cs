/*
 * Holds the bank details of a payer, serialized as codBanco, codAgencia, CNPJIPEF and PIX; each
 * Com method sets one value on this instance and returns a copy from Build, so the original and
 * the copy end up with the same values.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Pagamentos
{
    public class InfBanc
    {

        private InfBanc()
        {

        }

        private InfBanc(
            string codigobanco,
            string codigoagencia,
            string cnpjipef,
            string chavePix
            )
        {
            CodigoBanco = codigobanco;
            CodigoAgencia = codigoagencia;
            CnpjIPEF = cnpjipef;
            ChavePix = chavePix;
        }

        [XmlElement(ElementName = "codBanco")]
        public string CodigoBanco { get; set; }
        [XmlElement(ElementName = "codAgencia")]
        public string CodigoAgencia { get; set; }
        [XmlElement(ElementName = "CNPJIPEF")]
        public string CnpjIPEF { get; set; }
        [XmlElement(ElementName = "PIX")]
        public string ChavePix { get; set; }

        protected InfBanc Build()
        {
            return new InfBanc(
                CodigoBanco,
                CodigoAgencia,
                CnpjIPEF,
                ChavePix
                );
        }

        public static InfBanc Criar() => new InfBanc();

        public InfBanc ComCodigoBanco(int codigobanco) => new Func<InfBanc>(() =>
        {
            // The format gives at least three digits: 1 becomes "001", 341 stays "341", and 12345
            // keeps all five digits.
            CodigoBanco = codigobanco.ToString("##000");
            return Build();
        })();

        public InfBanc ComCodigoAgencia(string codigoagencia) => new Func<InfBanc>(() =>
        {
            // Agency and IPEF CNPJ go straight to HelperString.LimparEspacos without the
            // null-or-empty check used for the PIX key below.
            CodigoAgencia = HelperString.LimparEspacos(codigoagencia);
            return Build();
        })();

        public InfBanc ComCnpjIPEF(string cnpjipef) => new Func<InfBanc>(() =>
        {
            CnpjIPEF = HelperString.LimparEspacos(cnpjipef);
            return Build();
        })();

        public InfBanc ComChavePix(string chavePix) => new Func<InfBanc>(() =>
        {
            // Null or empty keys become null so the PIX element is left out of the XML instead of
            // being written empty; any other key goes through HelperString.LimparEspacos.
            ChavePix = HelperString.IsNullOrEmpty(chavePix) ? null : HelperString.LimparEspacos(chavePix);
            return Build();
        })();
    } //InfBanc
}
