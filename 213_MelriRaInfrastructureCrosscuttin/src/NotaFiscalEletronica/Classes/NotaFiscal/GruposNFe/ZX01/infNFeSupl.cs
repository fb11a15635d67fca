/*
 * Builds the supplementary NF-e block that carries the QR code URL and the urlChave value. Callers
 * first supply the invoice data, signature, certificate, CSC, CSC identifier, QR base URL and
 * version flag through the Adicionar and Setar methods. The QrCode getter, which XmlSerializer
 * calls when writing the element, then assembles a pipe-separated parameter string from the
 * private getters and checks it with IsValidOnLine or IsValidOffLine. It then appends a hash over
 * the parameters plus the CSC (version 2), a certificate signature (version 3 offline), or nothing
 * (version 3 online). The first successful result is cached in _qrCode, so later changes to the
 * inputs don't alter it.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.A01;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Xml;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZX01
{
    public class infNFeSupl
    {
        private string _identificadorCsc;
        private string _csc;
        private InfNFe _infNfe;
        private CertificadoDigital _certificadoDigital;
        private signature _signature;
        private QrCode _qrCode;
        private string _urlQrCode;
        /// <summary>
        /// True selects the version 3 layouts, which use no CSC hash. False keeps version 2.
        /// </summary>
        private Boolean _gerarQRVersao3Nt2025001;

        [XmlElement(ElementName = "qrCode")]
        public QrCode QrCode
        {
            get
            {
                // A cached or deserialized value wins, so inputs supplied after the first
                // successful build are ignored.
                if(_qrCode != null)
                {
                    return _qrCode;
                }

                string qrCode;

                if (_gerarQRVersao3Nt2025001)
                {
                    // AdicionarInfNfe (with Ide set) must be called beforehand, because tpEmis is
                    // read without a null check. Value 1 takes the online layout; every other
                    // value takes the offline one.
                    switch (_infNfe.Ide.tpEmis)
                    {
                        case 1:
                            // A failed check returns null without caching, so the next read tries
                            // again, and XmlSerializer omits the qrCode element.
                            if (!IsValidOnLine()) return null;

                            qrCode = $"{getChaveNfe()}|" +
                                     $"{getVersaoQrCode3()}|" +
                                     $"{getTipoAmbiente()}";

                            // Example: key K and environment 2 give "?p=K|3|2" appended to the QR
                            // base URL, with no hash or signature.
                            _qrCode = new QrCode { Conteudo = $"{_urlQrCode}?p={qrCode}" };
                            return _qrCode;
                        default:
                            // This reuses the version 2 offline check, so the digest value and CSC
                            // identifier must be present even though this layout doesn't include
                            // them.
                            if (!IsValidOffLine()) return null;

                            qrCode = $"{getChaveNfe()}|" +
                                     $"{getVersaoQrCode3()}|" +
                                     $"{getTipoAmbiente()}|" +
                                     $"{getDiaDataEmissao()}|" +
                                     $"{getValorTotal()}|" +
                                     $"{getIndDest()}|" +
                                     $"{getTipoIdentificacaoDestinatario()}";

                            // Signs only the pipe-separated parameters, without the URL, and the
                            // signature follows one more pipe. The certificate must therefore be
                            // added before the first read.
                            var signedQrCode = AssinaturaDigital.AssinarQR(qrCode, _certificadoDigital);
                            _qrCode = new QrCode { Conteudo = $"{_urlQrCode}?p={qrCode}|{signedQrCode}" };
                            return _qrCode;
                    }
                }
                else
                {
                    switch (_infNfe.Ide.tpEmis)
                    {
                        case 1:
                            if (!IsValidOnLine()) return null;

                            // Example: key K, environment 2 and CSC identifier "000001" give
                            // "K|2|2|1".
                            qrCode = $"{getChaveNfe()}|" +
                                     $"{getVersaoQrCode()}|" +
                                     $"{getTipoAmbiente()}|" +
                                     $"{getIdentificadorCsc()}";

                            break;
                        default:
                            if (!IsValidOffLine()) return null;

                            qrCode = $"{getChaveNfe()}|" +
                                     $"{getVersaoQrCode()}|" +
                                     $"{getTipoAmbiente()}|" +
                                     $"{getDiaDataEmissao()}|" +
                                     $"{getValorTotal()}|" +
                                     $"{getDigestValue()}|" +
                                     $"{getIdentificadorCsc()}";

                            break;
                    }

                    // The CSC is used only as hash input and never appears in the URL. The hash
                    // follows a final pipe.
                    var qrCodeHash = HashDFe.GerarHash($"{qrCode}{_csc}");
                    _qrCode = new QrCode { Conteudo = $"{_urlQrCode}?p={qrCode}|{qrCodeHash}" };
                    return _qrCode;
                }
            }
            set
            {
                // Lets XmlSerializer store a qrCode read from XML, which then bypasses generation
                // entirely.
                _qrCode = value;
            }
        }

        [XmlElement(ElementName = "urlChave")]
        public string UrlChave { get; set; }

        /// <summary>
        /// Sets urlChave, which, unlike the QR code, is serialized exactly as given.
        /// </summary>
        public void AdicionarUrlConsulta(string urlConsulta)
        {
            UrlChave = urlConsulta;
        }

        public void AdicionarUrlQrCode(string urlQrCode)
        {
            _urlQrCode = urlQrCode;
        }

        public void AdicionarIdentificadorCsc(string identificadorCsc)
        {
            _identificadorCsc = identificadorCsc;
        }

        public void AdicionarCsc(string csc)
        {
            _csc = csc;
        }

        public void SetarGerarQRVersao3Nt2025001(Boolean gerarQRVersao3Nt2025001)
        {
            _gerarQRVersao3Nt2025001 = gerarQRVersao3Nt2025001;
        }

        public void AdicionarInfNfe(InfNFe infNFe)
        {
            _infNfe = infNFe;
        }

        public void AdicionarSignature(signature signature)
        {
            _signature = signature;
        }

        public void AdicionarCertificadoDigital(CertificadoDigital certificadoDigital)
        {
            _certificadoDigital = certificadoDigital;
        }

        private string getChaveNfe()
        {
            // Takes the key from InfNFe's stringId through ExtrairChaveDfe, then drops a leading
            // uppercase "NFE" if present. A missing InfNFe or Id gives an empty string, which
            // fails both validity checks.
            var chaveNfe = _infNfe?.stringId?.ExtrairChaveDfe();

            if (!string.IsNullOrEmpty(chaveNfe) && chaveNfe.StartsWith("NFE"))
            {
                chaveNfe = chaveNfe.Substring(3);
            }

            if (string.IsNullOrEmpty(chaveNfe))
                return string.Empty;
            else
                return chaveNfe;
        }

        private string getVersaoQrCode()
        {
            return "2";
        }

        private string getVersaoQrCode3()
        {
            return "3";
        }

        private string getTipoAmbiente()
        {
            // A missing InfNFe or Ide, or tpAmb 0, yields an empty string, which blocks the QR
            // code.
            var tipoAmbiente = _infNfe?.Ide?.tpAmb ?? 0;

            if (tipoAmbiente == 0)
                return string.Empty;
            else
                return $"{tipoAmbiente}";
        }

        private string getDiaDataEmissao()
        {
            // The dd format keeps only the two-digit day of the month, so day 5 becomes "05". A
            // null chain formats to an empty string.
            var dhEmi = $"{_infNfe?.Ide?.dhEmi:dd}";

            if (string.IsNullOrEmpty(dhEmi))
                return string.Empty;
            else
                return dhEmi;
        }

        private string getValorTotal()
        {
            // Reuses the text form stringVNF rather than formatting the number here.
            var vNF = _infNfe?.Total?.ICMSTot?.stringVNF;

            if (string.IsNullOrEmpty(vNF))
                return string.Empty;
            else
                return vNF;
        }

        private string getTipoIdentificacaoDestinatario()
        {
            // CNPJ takes precedence over CPF, in the same order as getIndDest, so the indicator
            // and the document always agree. A foreign identifier alone yields an empty document.
            if (!String.IsNullOrEmpty(_infNfe?.Dest?.CNPJ))
                return _infNfe?.Dest?.CNPJ ;

            if (!String.IsNullOrEmpty(_infNfe?.Dest?.CPF))
                return _infNfe?.Dest?.CPF ;

            return "";

        }

        private string getIndDest()
        {
            // Example: a filled CNPJ gives "1" even when CPF is also set. No identifier at all
            // gives an empty field in the version 3 offline string.
            if (!String.IsNullOrEmpty(_infNfe?.Dest?.CNPJ))
                return "1";

            if (!String.IsNullOrEmpty(_infNfe?.Dest?.CPF))
                return "2";

            if (!String.IsNullOrEmpty(_infNfe?.Dest?.idEstrangeiro))
                return "3";

            return "";
        }

        private string getDigestValue()
        {
            // Only the signature reference's digest is used, and ToHexa converts it before it
            // enters the version 2 offline string.
            var digestValue = _signature?.SignedInfo?.Reference?.DigestValue;

            if (string.IsNullOrEmpty(digestValue))
                return string.Empty;
            else
                return digestValue.ToHexa();
        }

        private string getIdentificadorCsc()
        {
            // The round trip through ToInt drops leading zeros, so "000001" becomes "1".
            if (string.IsNullOrEmpty(_identificadorCsc))
                return string.Empty;
            else
                return _identificadorCsc.ToInt().ToString();
        }

        private bool IsValidOnLine()
        {
            // Checks the fields in string order and stops at the first empty one. getVersaoQrCode
            // is constant, so that check never fails.
            if (string.IsNullOrEmpty(getChaveNfe()))
                return false;
            else if (string.IsNullOrEmpty(getVersaoQrCode()))
                return false;
            else if (string.IsNullOrEmpty(getTipoAmbiente()))
                return false;
            else if (string.IsNullOrEmpty(getIdentificadorCsc()))
                return false;

            return true;
        }

        private bool IsValidOffLine()
        {
            // Adds the emission day, the total and the digest value to the online checks, so a
            // signature without a digest blocks every offline layout.
            if (string.IsNullOrEmpty(getChaveNfe()))
                return false;
            else if (string.IsNullOrEmpty(getVersaoQrCode()))
                return false;
            else if (string.IsNullOrEmpty(getTipoAmbiente()))
                return false;
            else if (string.IsNullOrEmpty(getDiaDataEmissao()))
                return false;
            else if (string.IsNullOrEmpty(getValorTotal()))
                return false;
            else if (string.IsNullOrEmpty(getDigestValue()))
                return false;
            else if (string.IsNullOrEmpty(getIdentificadorCsc()))
                return false;

            return true;
        }
    }
}
