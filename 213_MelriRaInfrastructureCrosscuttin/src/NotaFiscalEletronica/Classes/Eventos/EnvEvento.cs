using System;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos
{
    using System.Xml.Serialization;
    using System.Globalization;

    /// <summary>
    /// Classe de envio(cada vez que traz o codigo do evento na index de descrições é de envio)
    ///     ==================================================================================================================
    ///     ========= Usado no Evento de: Cancelamento; Cancelamento por Substituição; Carta de Correção e ECONF =============
    ///     ==================================================================================================================
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "envEvento", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class EnvEvento
    {
        /// <summary>
        /// Used by XmlSerializer; creates an empty Evento so evento is never null after
        /// deserialization unless the XML sets it so.
        /// </summary>
        public EnvEvento()
        {
            this.Versao = 1.00;
            evento = new Evento();
        }
        /// <summary>
        /// Despite the parameter names, this builds any event type, not only the correction letter;
        /// all values are passed down to InfEventoEnv.
        /// </summary>
        public EnvEvento(string idLote, int cartaCorrecaoCodigoIbgeUfEmitente, TipoAmbiente configuracaoTipoAmbiente, string cpfCnpj, string cartaCorrecaoChaveAcessoNFe,
            DateTime dataHoraEvento, EventoNFe tipoEvento, int cartaCorrecaoSequencia, string cartaCorrecaoDescricao)
        {
            this.Versao = 1.00;
            this.idLote = idLote;
            evento = Evento.Criar(cartaCorrecaoCodigoIbgeUfEmitente, configuracaoTipoAmbiente, cpfCnpj, cartaCorrecaoChaveAcessoNFe, dataHoraEvento,
                tipoEvento, cartaCorrecaoSequencia, cartaCorrecaoDescricao);
        }

        /// <summary>
        /// Criar a instância de um Envio Evento(TipoEvento 110110:CCe | 110111:Cancelamento | 110112:CancelamepntoSubstituicao)
        /// </summary>
        /// <param name="idLote"></param>
        /// <param name="cartaCorrecaoCodigoIbgeUfEmitente"></param>
        /// <param name="configuracaoTipoAmbiente"></param>
        /// <param name="cpfCnpj"></param>
        /// <param name="cartaCorrecaoChaveAcessoNFe"></param>
        /// <param name="dataHoraEvento"></param>
        /// <param name="tipoEvento"></param>
        /// <param name="cartaCorrecaoSequencia"></param>
        /// <param name="cartaCorrecaoDescricao"></param>
        /// <returns></returns>
        public static EnvEvento Criar(string idLote, int cartaCorrecaoCodigoIbgeUfEmitente, TipoAmbiente configuracaoTipoAmbiente, string cpfCnpj, string cartaCorrecaoChaveAcessoNFe,
            DateTime dataHoraEvento, EventoNFe tipoEvento, int cartaCorrecaoSequencia, string cartaCorrecaoDescricao)
        {
            return new EnvEvento(idLote, cartaCorrecaoCodigoIbgeUfEmitente, configuracaoTipoAmbiente, cpfCnpj, cartaCorrecaoChaveAcessoNFe, dataHoraEvento,
                tipoEvento, cartaCorrecaoSequencia, cartaCorrecaoDescricao);
        }

        /// <summary>
        /// Name of the saved request file, e.g. 110111 and key K give "110111_K-env-canc.xml". Any
        /// code not listed, such as the recipient events 2102xx, falls to the "manif" name, so a
        /// new event type needs its own case to get a distinct name.
        /// </summary>
        public string ObterNomeDoArquivo(int tipoEvento, string chaveNfe)
        {
            switch (tipoEvento)
            {
                case 110110:
                    return string.Format("{0}_{1}-env-cce.xml", tipoEvento, chaveNfe);
                case 110111:
                    return string.Format("{0}_{1}-env-canc.xml", tipoEvento, chaveNfe);
                case 110112:
                    return string.Format("{0}_{1}-env-canc-subs.xml", tipoEvento, chaveNfe);
                case 110750:
                    return string.Format("{0}_{1}-env-econf.xml", tipoEvento, chaveNfe);
                case 110751:
                    return string.Format("{0}_{1}-env-canc-econf.xml", tipoEvento, chaveNfe);
                default:
                    return string.Format("{0}_{1}-env-manif.xml", tipoEvento, chaveNfe);
            }
        }

        /// <summary>
        /// Maps the event type to the web service to call; any unlisted nonzero code is treated as
        /// recipient acknowledgement.
        /// </summary>
        public ServicoNFe ObterTipoServico()
        {
            // A missing evento or infEvento is treated like an unset type and ends in the
            // exception below.
            var tpEvento = this.evento?.infEvento?.tpEvento ?? 0;

            if (tpEvento == 0)
                throw new Exception("Serviço não definido para o evento.");

            switch (tpEvento)
            {
                case 110110:
                    return ServicoNFe.EventoCCe;
                case 110111:
                    return ServicoNFe.EventoCancelamento;
                case 110112:
                    return ServicoNFe.EventoCancelamentoSubstituicao;
                case 110750:
                    return ServicoNFe.Econf;
                case 110751:
                    return ServicoNFe.EconfCancelamento;
                default:
                    return ServicoNFe.EventoManifestacaoDestinatario;
            }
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
            // Same invariant "1.00" format as the other versao attributes.
            get => this.Versao.ToString("F2", CultureInfo.InvariantCulture);

            set => this.Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Identificador de controle do envio do Evento. Número sequencial autoincremental, de controle correspondente ao Envio. 
        /// </summary>
        [XmlElement(ElementName = "idLote")]
        public string idLote { get; set; }

        /// <summary>
        /// Tag de encapsulamento para o preenchimento das informações específicas do evento
        /// Essa tag existe em todas as classes, portando consulta, envio ou retorno.
        /// </summary>
        [XmlElement(ElementName = "evento")]
        public Evento evento { get; set; }

        /// <summary>
        /// XmlIgnore'd, so it is never written to or read from the XML.
        /// </summary>
        [XmlIgnore]
        public int ufEnvio { get; set; }
    }
}
