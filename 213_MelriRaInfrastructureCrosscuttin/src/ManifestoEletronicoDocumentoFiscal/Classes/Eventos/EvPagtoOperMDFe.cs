/*
 * Models the payment operation event body serialized as evPagtoOperMDFe, carrying a protocol
 * number, trip information and a list of payment entries. Criar starts an empty instance. Each Com
 * method assigns its value on the receiver, then Build returns a fresh instance copying the three
 * properties, so a chain moves from copy to copy. The InfViagem object and the payment list are
 * passed by reference into each copy, so they stay shared by every instance along the chain.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "evPagtoOperMDFe")]
    public class EvPagtoOperMDFe : EventoContainer
    {
        public EvPagtoOperMDFe()
        {
            // Every construction path, including Build through the private constructor's this()
            // call, sets the inherited descEvento to the same fixed description.
            descEvento = "Pagamento Operação MDF-e";
        }

        private EvPagtoOperMDFe(string numeroprotocolomdfe, InfViagem informacaoviagens, List<InfPag> pagamentos)
        : this()
        {
            NumeroProtocoloMDFe = numeroprotocolomdfe;
            InformacaoViagens = informacaoviagens;
            Pagamentos = pagamentos;   
        }

        [XmlElement(ElementName = "nProt")]
        public string NumeroProtocoloMDFe { get; set; }

        [XmlElement(ElementName = "infViagens")]
        public InfViagem InformacaoViagens { get; set; }

        [XmlElement(ElementName = "infPag")]
        public List<InfPag> Pagamentos { get; set; }


        #region Métodos Fluentes
        protected EvPagtoOperMDFe Build()
        {
            return new EvPagtoOperMDFe(NumeroProtocoloMDFe, InformacaoViagens, Pagamentos);
        }

        public static EvPagtoOperMDFe Criar()
        {
            return new EvPagtoOperMDFe();
        }

        public EvPagtoOperMDFe ComNumeroProtocoloMDFe(string numeroprotocolomdfe)
        {
            // The protocol number is passed through HelperString.LimparEspacos before it is
            // stored.
            NumeroProtocoloMDFe = HelperString.LimparEspacos(numeroprotocolomdfe);

            return Build();
        }

        public EvPagtoOperMDFe ComInformacaoViagens(InfViagem informacaoviagens)
        {
            InformacaoViagens = informacaoviagens;

            return Build();
        }

        public EvPagtoOperMDFe ComPagamentos(List<InfPag> pagamentos)
        {
            Pagamentos = pagamentos;

            return Build();
        }

        #endregion
    }
}
