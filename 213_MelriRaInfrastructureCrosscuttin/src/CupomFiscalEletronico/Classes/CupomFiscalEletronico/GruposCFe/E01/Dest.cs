/*
 * Holds the recipient group of a coupon, accepting either a CNPJ or a CPF and normalizing each on
 * assignment. SetarDocumento picks the field by the document's length after
 * RemoveCaracteresAlfanumerico. Documento turns whichever is set into a masked display string,
 * preferring CNPJ. Names are cut to 60 characters and cleaned before storage, and SetarNome
 * substitutes a placeholder for blank input.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.E01
{
    public class Dest
    {
        private string _cnpj;
        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ
        {
            get
            {
                return _cnpj;
            }
            set
            {
                _cnpj = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(value), 0, 14, true);
            }
        }

        private string _cpf;
        [XmlElement(ElementName = "CPF")]
        public string CPF
        {
            get
            {
                return _cpf;
            }
            set
            {
                _cpf = HelperString.CopiarTexto(HelperString.ApenasNumeros(value), 0, 11, true);
            }
        }

        [XmlIgnore]
        public string Documento
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CNPJ))
                {
                    // Only letters and digits are kept. Exactly 14 of them get the mask, e.g.
                    // "11222333000181" becomes "11.222.333/0001-81", and any other length returns
                    // CNPJ as stored.
                    var cnpj = Regex.Replace(CNPJ, "[^A-Za-z0-9]", string.Empty);
                    if (cnpj.Length == 14)
                    {
                        return string.Format("{0}.{1}.{2}/{3}-{4}", cnpj.Substring(0, 2), cnpj.Substring(2, 3),
                            cnpj.Substring(5, 3), cnpj.Substring(8, 4), cnpj.Substring(12, 2));
                    }
                    return CNPJ;
                }

                // Convert.ToUInt64 drops leading zeros and the format mask restores them, e.g.
                // "01234567890" gives "012.345.678-90".
                return string.IsNullOrWhiteSpace(CPF) ? string.Empty : Convert.ToUInt64(CPF).ToString("000\\.000\\.000\\-00");
            }
        }

        private string _xNome;
        [XmlElement(ElementName = "xNome")]
        public string xNome
        {
            get
            {
                return _xNome;
            }
            set
            {
                // Cut to 60 first, then special characters and accents are removed, so the stored
                // name can end up shorter than 60.
                _xNome = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(HelperString
                        .CopiarTexto(value, 0, 60, true)));
            }
        }

        public void SetarDocumento(string documento)
        {
            if (string.IsNullOrWhiteSpace(documento))
            {
                return;
            }

            // More than 11 characters goes to CNPJ, otherwise to CPF. The other field is not
            // cleared, so two calls can leave both set, and Documento then shows the CNPJ.
            if (HelperString.RemoveCaracteresAlfanumerico(documento).Length > 11)
            {
                CNPJ = documento;
            }
            else
            {
                CPF = documento;
            }
        }

        public void SetarNome(string nome)
        {
            // Blank or whitespace input becomes "NAO INFORMADO". Any other input has its spaces
            // handled by LimparEspacos and then passes through the xNome setter's cut and
            // cleaning.
            xNome = string.IsNullOrWhiteSpace(nome) ?
                "NAO INFORMADO" :
                HelperString.LimparEspacos(nome);
        }
    }
}
