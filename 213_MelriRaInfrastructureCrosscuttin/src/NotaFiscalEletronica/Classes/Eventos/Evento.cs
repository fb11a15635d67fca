using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos
{
    using System;
    using System.Xml.Serialization;
    using System.Globalization;

    /// <summary>
    /// Evento cancelamento, evento cce	
    /// Essa classe serve para o cancelamento, carta de correção, 	
    /// </summary>
    public class Evento
    {
        /// <summary>
        /// Used by XmlSerializer; Signature stays null until the request is signed.
        /// </summary>
        public Evento()
        {
            this.Versao = 1.00;
            this.infEvento = new InfEventoEnv();
        }

        /// <summary>
        /// Builds the whole infEvento from the given values; Signature is left null and must be
        /// added after, because the signature covers infEvento as already built.
        /// </summary>
        public Evento(int cartaCorrecaoCodigoIbgeUfEmitente, TipoAmbiente configuracaoTipoAmbiente, string cnpj, string cartaCorrecaoChaveAcessoNFe,
            DateTime dataHoraEvento, EventoNFe tipoEvento, int cartaCorrecaoSequencia, string cartaCorrecaoDescricao)
        {
            this.Versao = 1.00;
            this.infEvento = InfEventoEnv.Criar(cartaCorrecaoCodigoIbgeUfEmitente, configuracaoTipoAmbiente, cnpj, cartaCorrecaoChaveAcessoNFe,
                dataHoraEvento, tipoEvento, cartaCorrecaoSequencia, cartaCorrecaoDescricao);
        }

        /// <summary>
        /// Criar a instância de um evento
        /// </summary>
        /// <param name="cartaCorrecaoCodigoIbgeUfEmitente"></param>
        /// <param name="configuracaoTipoAmbiente"></param>
        /// <param name="cnpj"></param>
        /// <param name="cartaCorrecaoChaveAcessoNFe"></param>
        /// <param name="dataHoraEvento"></param>
        /// <param name="tipoEvento"></param>
        /// <param name="cartaCorrecaoSequencia"></param>
        /// <param name="cartaCorrecaoDescricao"></param>
        /// <returns></returns>
        public static Evento Criar(int cartaCorrecaoCodigoIbgeUfEmitente, TipoAmbiente configuracaoTipoAmbiente, string cnpj, string cartaCorrecaoChaveAcessoNFe,
         DateTime dataHoraEvento, EventoNFe tipoEvento, int cartaCorrecaoSequencia, string cartaCorrecaoDescricao)
        {

            return new Evento(cartaCorrecaoCodigoIbgeUfEmitente, configuracaoTipoAmbiente, cnpj, cartaCorrecaoChaveAcessoNFe,
                dataHoraEvento, tipoEvento, cartaCorrecaoSequencia, cartaCorrecaoDescricao);
        }

        /// <summary>
        /// Versão do leiaute.
        /// </summary>
        [XmlIgnore]
        public double Versao { get; set; }

        /// <summary>
        /// Versão do leiaute.
        /// </summary>
        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            // Invariant culture so the attribute is always "1.00" whatever the thread culture.
            get => this.Versao.ToString("F2", CultureInfo.InvariantCulture);

            set => this.Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Informações do Evento.
        /// </summary>
        [XmlElement(ElementName = "infEvento")]
        public InfEventoEnv infEvento { get; set; }

        /// <summary>
        /// Signature do modelo XMLdsig das informações do Evento.
        /// </summary>
        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }
    }
}
