/*
 * One transport unit listed under an InfNFe, holding a type code, an id, repeated lacUnidTransp
 * entries, nested infUnidCarga cargo units and a qtdRat quantity. Nesting runs from InfNFe to
 * InfUnidTransp to InfUnidCarga, and at each level the copy made by Build shares its list
 * references with the original. The quantity uses the same scheme as InfUnidCarga: a decimal
 * hidden from XML and written through a string property.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Globalization;

using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal
{
    public class InfUnidTransp
    {
        private InfUnidTransp(int tpunidtransp, string idunidtransp, List<LacUnidTransp> lacunidtransp, 
            List<InfUnidCarga> infunidcarga, decimal qtdrat)
        {
            tpUnidTransp = tpunidtransp;
            idUnidTransp = idunidtransp;
            LacUnidTransp = lacunidtransp;
            InfUnidCarga = infunidcarga;
            qtdRat = qtdrat;
        }

        protected InfUnidTransp Build()
        {
            return new InfUnidTransp(tpUnidTransp, idUnidTransp, LacUnidTransp, InfUnidCarga, qtdRat);
        }

        /// <summary>
        /// Always written, as 0 when no type was set.
        /// </summary>
        [XmlElement(ElementName = "tpUnidTransp")]
        public int tpUnidTransp { get; set; }

        [XmlElement(ElementName = "idUnidTransp")]
        public string idUnidTransp { get; set; }

        [XmlElement(ElementName = "lacUnidTransp")]
        public List<LacUnidTransp> LacUnidTransp { get; set; }

        [XmlElement(ElementName = "infUnidCarga")]
        public List<InfUnidCarga> InfUnidCarga { get; set; }

        [XmlIgnore]
        public decimal qtdRat { get; set; }

        /// <summary>
        /// Returns null for 0 or less, which drops the element. Otherwise the value is written with
        /// two decimals and an invariant dot, so 10 becomes "10.00" and 2.5 becomes "2.50".
        /// </summary>
        [XmlElement(ElementName = "qtdRat")]
        public string stringQtdRat {
            get
            {
                if (qtdRat <= 0) return null;
                return qtdRat.ToString("F2", CultureInfo.InvariantCulture);
            }
            // Accepts only unsigned digits with an optional point. A null value throws
            // ArgumentNullException, and "1,5" throws FormatException.
            set { qtdRat = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        // Construtor sem parâmetros para o Builder
        private InfUnidTransp() { }
        
        // Método para Criar o Builder da Classe
        public static InfUnidTransp Criar()
        {
            return new InfUnidTransp();
        }

        #region Métodos da Classe "Raiz" (Root)

        public InfUnidTransp ComtpUnidTransp(int tpunidtransp)
        {
            tpUnidTransp = tpunidtransp;
            return Build();
        }

        public InfUnidTransp ComidUnidTransp(string idunidtransp)
        {
            idUnidTransp = HelperString.LimparEspacos(idunidtransp);
            return Build();
        }

        public InfUnidTransp ComLacUnidTransp(List<LacUnidTransp> lacunidtransp)
        {
            LacUnidTransp = lacunidtransp;
            return Build();
        }
        /// <summary>
        /// Stores the caller's own list, so later changes to that list show up in the serialized
        /// output.
        /// </summary>
        public InfUnidTransp ComInfUnidCarga(List<InfUnidCarga> infunidcarga)
        {
            InfUnidCarga = infunidcarga;
            return Build();
        }

        public InfUnidTransp ComqtdRat(decimal qtdrat)
        {
            qtdRat = qtdrat;
            return Build();
        }


        #endregion Métodos da Classe "Raiz" (Root)
    }
}
