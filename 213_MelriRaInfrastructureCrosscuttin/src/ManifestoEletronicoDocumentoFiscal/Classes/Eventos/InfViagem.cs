/*
 * Holds the trip count and the trip reference number as zero-padded text for the infViagens
 * element. Both constructors are private, so instances come only from Criar and then from Build,
 * which each Com method calls after assigning to the receiver.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    public class InfViagem
    {
        private InfViagem()
        {
        }

        private InfViagem(string quantidadeviagens, string numeroreferenciaviagem)
        {
            QuantidadeViagens = quantidadeviagens;
            NumeroReferenciaViagem = numeroreferenciaviagem;
        }

        [XmlElement(ElementName = "qtdViagens")]
        public string QuantidadeViagens { get; set; }

        [XmlElement(ElementName = "nroViagem")]
        public string NumeroReferenciaViagem { get; set; }


        #region Métodos Fluentes

        protected InfViagem Build()
        {
            return new InfViagem(QuantidadeViagens, NumeroReferenciaViagem);
        }

        public static InfViagem Criar()
        {
            return new InfViagem();
        }

        public InfViagem ComQuantidadeViagens(int quantidadeviagens)
        {
            // The format "00000" pads to at least five digits: 7 becomes "00007", 123456 stays
            // "123456", and -5 becomes "-00005".
            QuantidadeViagens = (quantidadeviagens).ToString("00000");

            return Build();
        }

        public InfViagem ComNumeroReferenciaViagem(int numeroreferenciaviagem)
        {
            NumeroReferenciaViagem = (numeroreferenciaviagem).ToString("00000");

            return Build();
        }

        #endregion
    }
}
