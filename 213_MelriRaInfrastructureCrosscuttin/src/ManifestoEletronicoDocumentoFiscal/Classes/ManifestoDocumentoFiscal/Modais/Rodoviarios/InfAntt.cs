using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios
{
    /// <summary>
    /// Informações do RNTRC e registros na ANTT
    /// </summary>
    public class InfAntt
    {
        private InfAntt()
        {

        }

        private InfAntt(string rntrc, List<InfCIOT> dadosciot, ValePed valeped, List<InfContratante> infcontratante, List<InfPag> infPag)
        {
            // An empty RNTRC is turned into null whenever a copy is built, so the RNTRC element is
            // left out.
            Rntrc = HelperString.IsEmptyUseNull(rntrc);
            DadosCIOT = dadosciot;
            ValePed = valeped;
            InfContratante = infcontratante;
            InfPag = infPag;
        }

        /// <summary>
        /// RNTRC.
        /// </summary>
        [XmlElement(ElementName = "RNTRC")] public string Rntrc { get; set; }
        /// <summary>
        /// Informações dos CIOTs
        /// </summary>
        [XmlElement(ElementName = "infCIOT")] public List<InfCIOT> DadosCIOT { get; set; }
        /// <summary>
        /// Informações do Vale Pedágio
        /// </summary>
        [XmlElement(ElementName = "valePed")] public ValePed ValePed{ get; set; }

        /// <summary>
        /// Informações do contratante do serviço de transporte
        /// </summary>
        [XmlElement(ElementName = "infContratante")]public List<InfContratante> InfContratante { get; set; }
        /// <summary>
        ///  Informações dos pagadores do serviço de transporte
        /// </summary>
        [XmlElement(ElementName = "infPag")]public List<InfPag> InfPag { get; set; }

        /// <summary>
        /// Build
        /// </summary>
        protected InfAntt Build()
        {
            return new InfAntt(
                Rntrc,
                DadosCIOT,
                ValePed,
                InfContratante,
                InfPag
            );
        }

        /// <summary>
        /// Criar
        /// </summary>
        public static InfAntt Criar() => new InfAntt();

        /// <summary>
        /// RNTRC
        /// </summary>
        public InfAntt ComRntrc(string rntrc) => new Func<InfAntt>(() =>
        {
            // ComRntrc trims the value first; the copy it returns then applies the empty-to-null
            // rule from the constructor.
            Rntrc = HelperString.LimparEspacos(rntrc);
            return Build();
        })();

        /// <summary>
        /// Informações dos CIOTs
        /// </summary>
        public InfAntt ComDadosCIOT(List<InfCIOT> dadosciot) => new Func<InfAntt>(() =>
        {
            DadosCIOT = dadosciot;
            return Build();
        })();
        /// <summary>
        /// Informações do Vale Pedágio
        /// </summary>
        public InfAntt ComValePed(ValePed valeped) => new Func<InfAntt>(() =>
        {
            ValePed = valeped;
            return Build();
        })();

        /// <summary>
        ///  Informações do contratante do serviço de transporte
        /// </summary>
        public InfAntt ComInfContratante(List<InfContratante> infcontratante) => new Func<InfAntt>(() =>
        {
            InfContratante = infcontratante;
            return Build();
        })();

        /// <summary>
        /// Informações dos pagadores do serviço de transporte
        /// </summary>
        public InfAntt ComInfPag(List<InfPag> pagamentos) => new Func<InfAntt>(() =>
        {
            InfPag = pagamentos;
            return Build();
        })();
    } //InfAntt
}
