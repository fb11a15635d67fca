/*
 * A batch envelope for sending NF-e documents, serialized as enviNFe in the NF-e namespace. The
 * constructor sets version 4, indSinc 0 and an empty list, AdicionarNFe appends notes, and Validar
 * enforces the batch size before sending.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.EnvioLoteNotaFiscal
{
    [Serializable]
    [XmlRoot(ElementName = "enviNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class EnviNFe
    {
        public EnviNFe()
        {
            Versao = 4d;
            indSinc = 0;
            NotasFiscais = new List<Classes.NotaFiscal.NFe>();
        }

        public void AdicionarNFe(Classes.NotaFiscal.NFe nfe)
        {
            // Null notes are ignored, so Validar counts only the notes actually added.
            if (nfe != null)
                NotasFiscais.Add(nfe);
        }

        public string ObterNomeDoArquivo(string idLote)
        {
            return string.Format("{0}-env-lot.xml", idLote);
        }

        public void Validar()
        {
            // Up to 50 notes pass; a 51st makes Validar throw.
            if (NotasFiscais.Count > 50)
                throw new Exception("Número de notas fiscais adicionadas no lote ultrapassa o máximo permitido");
        }

        [XmlIgnore]
        public double Versao { get; set; }

        /// <summary>
        /// Versao is serialized through this string with two decimals in the invariant culture, so
        /// 4 becomes "4.00". Parsing accepts only digits and a decimal point.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
            set { Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "idLote")]
        public long IdLote { get; set; }

        [XmlElement(ElementName = "indSinc")]
        public int indSinc { get; set; }

        [XmlElement(ElementName = "NFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
        public List<Classes.NotaFiscal.NFe> NotasFiscais { get; set; }
    }
}
