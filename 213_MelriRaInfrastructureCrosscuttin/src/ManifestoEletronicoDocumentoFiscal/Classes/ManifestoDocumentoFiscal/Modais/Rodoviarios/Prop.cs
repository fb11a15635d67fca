using System;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios
{
    /// <summary>
    /// Vehicle owner data; the properties map straight to XML elements and each Com method returns
    /// a new copy.
    /// </summary>
    public class Prop
    {
        private Prop(string cpf, string cnpj, string rntrc, string xnome, string ie, string uf, string tpprop)
        {
            Cpf = cpf;
            Cnpj = cnpj;
            // An empty RNTRC becomes null on every built copy, so the element is left out.
            Rntrc = HelperString.IsEmptyUseNull(rntrc);
            xNome = xnome;
            Ie = ie;
            Uf = uf;
            TpProp = tpprop;
        }

        protected Prop Build()
        {
            return new Prop(
                Cpf,
                Cnpj,
                Rntrc,
                xNome,
                Ie,
                Uf,
                TpProp
            );
        }

        /// <summary>
        /// CPF do Proprietário
        /// </summary>
        [XmlElement(ElementName = "CPF")] public string Cpf { get; set; }
        /// <summary>
        /// CNPJ do Proprietário
        /// </summary>
        [XmlElement(ElementName = "CNPJ")] public string Cnpj { get; set; }
        /// <summary>
        /// RNTRC do Proprietário
        /// </summary>
        [XmlElement(ElementName = "RNTRC")] public string Rntrc { get; set; }
        /// <summary>
        /// Nome do Proprietário
        /// </summary>
        [XmlElement(ElementName = "xNome")] public string xNome { get; set; }
        /// <summary>
        /// Inscrição Estadual do Proprietário
        /// </summary>
        [XmlElement(ElementName = "IE")] public string Ie { get; set; }
        /// <summary>
        /// Sigla da UF do Proprietário
        /// </summary>
        [XmlElement(ElementName = "UF")] public string Uf { get; set; }
        /// <summary>
        /// Tipo do Proprietário
        /// </summary>
        [XmlElement(ElementName = "tpProp")] public string TpProp { get; set; }

        private Prop() { }

        public static Prop Criar() => new Prop();

        /// <summary>
        /// CPF/CNPJ do Proprietário 
        /// </summary>
        public Prop ComDocumento(string documento) => new Func<Prop>(() =>
        {
            // 11 characters go to CPF, anything else to CNPJ, without stripping punctuation; a
            // null document throws.
            if (documento.Length == 11)
                Cpf = documento;
            else
                Cnpj = documento;

            return Build();
        })();

        /// <summary>
        /// RNTRC do Proprietário
        /// </summary>
        public Prop ComRntrc(string rntrc) => new Func<Prop>(() =>
        {
            Rntrc = HelperString.LimparEspacos(rntrc);
            return Build();
        })();
        /// <summary>
        /// Nome do Proprietário
        /// </summary>
        public Prop ComxNome(string xnome) => new Func<Prop>(() =>
        {
            xNome = HelperString.LimparEspacos(xnome);
            return Build();
        })();
        /// <summary>
        /// Inscrição Estadual do Proprietário
        /// </summary>
        public Prop ComIe(string ie) => new Func<Prop>(() =>
        {
            Ie = HelperString.LimparEspacos(ie);
            return Build();
        })();
        /// <summary>
        /// Sigla da UF do Proprietário
        /// </summary>
        public Prop ComUf(string uf) => new Func<Prop>(() =>
        {
            // The UF code is stored as given, without the trimming that the other text setters
            // apply.
            Uf = uf;
            return Build();
        })();
        /// <summary>
        /// Tipo do Proprietário
        /// </summary>
        public Prop ComTpProp(string tpprop) => new Func<Prop>(() =>
        {
            TpProp = HelperString.LimparEspacos(tpprop);
            return Build();
        })();
    }
}
