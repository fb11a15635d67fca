/*
 * Holds the issuer group of a coupon and normalizes document numbers as they are assigned. The
 * layout version and MFE flag given to the constructor are read only by the IE setter, which picks
 * the padding rule from them. With the parameterless constructor both stay at their defaults, so
 * IE takes the non-MFE branch. Tax regime codes are typed ints written through string twins that
 * yield null when not positive.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.C01
{
    [Serializable]
    public class Emit
    {
        public Emit()
        {
        }

        public Emit(VersaoLayoutXml versao, bool isMfe)
        {
            _versao = versao;
            _isMfe = isMfe;
        }

        private readonly VersaoLayoutXml _versao;
        private readonly bool _isMfe;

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
                // RemoveCaracteresAlfanumerico first, then CopiarTexto limited to 14 characters.
                _cnpj = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(value), 0, 14, true);
            }
        }

        [XmlElement(ElementName = "xNome")]
        public string xNome { get; set; }

        [XmlElement(ElementName = "xFant")]
        public string xFant { get; set; }

        [XmlElement(ElementName = "enderEmit")]
        public EnderEmit EnderEmit { get; set; }

        /// <summary>
        /// Protected backing field, so subclasses overriding IE can read and write the stored
        /// value.
        /// </summary>
        protected string Ie;
        [XmlElement(ElementName = "IE")]
        public virtual string IE
        {
            get
            {
                return Ie;
            }
            set
            {
                // MFE path: digits only, cut to 12 characters, then handed to
                // PreencherComCaractereEsquerda with width 12 and '0'.
                if (_isMfe)
                {
                    Ie = HelperString.PreencherComCaractereEsquerda(HelperString
                            .CopiarTexto(HelperString.ApenasNumeros(value), 0, 12, true), 12, '0');
                }
                else
                {
                    // For ZeroZeroOito and ZeroZeroNove the cut digits go to
                    // PreencherComCaractereDireita with width 12 and a space. Any other version
                    // keeps the cut digits as they are.
                    Ie = _versao == VersaoLayoutXml.ZeroZeroOito || _versao == VersaoLayoutXml.ZeroZeroNove
                        ? HelperString
                            .PreencherComCaractereDireita(HelperString.CopiarTexto(HelperString.ApenasNumeros(value), 0, 12, true), 12, ' ')
                        : HelperString.CopiarTexto(HelperString.ApenasNumeros(value), 0, 12, true);
                }
            }
        }

        private string _im;
        [XmlElement(ElementName = "IM")]
        public string IM
        {
            get
            {
                return _im;
            }
            set
            {
                // Digits only, limited to 15 characters.
                _im = HelperString.CopiarTexto(HelperString.ApenasNumeros(value), 0, 15, true);
            }
        }

        [XmlIgnore]
        public int cRegTrib { get; set; }

        [XmlElement(ElementName = "cRegTrib")]
        public string stringCRegTrib
        {
            get
            {
                // Zero or negative omits the element. Otherwise the plain number is written.
                if (cRegTrib <= 0)
                {
                    return null;
                }

                return cRegTrib.ToString();
            }
            set
            {
                cRegTrib = HelperString.ToInt(value);
            }
        }

        [XmlIgnore]
        public int cRegTribISSQN { get; set; }

        [XmlElement(ElementName = "cRegTribISSQN")]
        public string stringCRegTribISSQN
        {
            get
            {
                if (cRegTribISSQN <= 0)
                {
                    return null;
                }

                return cRegTribISSQN.ToString();
            }
            set
            {
                cRegTribISSQN = HelperString.ToInt(value);
            }
        }

        [XmlElement(ElementName = "indRatISSQN")]
        public string indRatISSQN { get; set; }
    }
}
