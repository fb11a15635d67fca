using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos
{
    using System;
    using System.Xml.Serialization;
    using System.Globalization;

    /// <summary>
    /// The infEvento element that gets signed; its Id attribute is built from tpEvento, chNFe and
    /// nSeqEvento.
    /// </summary>
    public class InfEventoEnv
    {
        public InfEventoEnv()
        {
            this.VerEvento = 1.00;
            // detEvento must exist before tpEvento is set, because the tpEvento setter writes into
            // it.
            this.detEvento = new DetEventoEnv();
        }

        public InfEventoEnv(int cartaCorrecaoCodigoIbgeUfEmitente, TipoAmbiente configuracaoTipoAmbiente, string cpfCnpj, string cartaCorrecaoChaveAcessoNFe,
            DateTime dataHoraEvento, EventoNFe tipoEvento, int cartaCorrecaoSequencia, string cartaCorrecaoDescricao)
        {
            this.VerEvento = 1.00;
            // detEvento is created before tpEvento is assigned below; reversing the order would
            // make the setter hit a null detEvento.
            this.detEvento = DetEventoEnv.Criar(cartaCorrecaoDescricao);

            this.cOrgao = cartaCorrecaoCodigoIbgeUfEmitente;
            this.tbAmb = (int)configuracaoTipoAmbiente;
            // An 11-character value is taken as a CPF, any other length as a CNPJ; only one of the
            // two is filled, so only one element is written. A null value throws here.
            if (cpfCnpj.Length == 11)
                this.CPF = cpfCnpj;
            else
                this.CNPJ = cpfCnpj;
            this.chNFe = cartaCorrecaoChaveAcessoNFe;
            this.dhEvento = dataHoraEvento;
            // This assignment also fills descEvento and, for 110110, xCondUso through the setter.
            this.tpEvento = (int)tipoEvento;
            this.nSeqEvento = cartaCorrecaoSequencia;
        }

        /// <summary>
        /// Criar a instância de um infoEvento
        /// </summary>
        /// <param name="cartaCorrecaoCodigoIbgeUfEmitente"></param>
        /// <param name="configuracaoTipoAmbiente"></param>
        /// <param name="cpfCnpj"></param>
        /// <param name="cartaCorrecaoChaveAcessoNFe"></param>
        /// <param name="dataHoraEvento"></param>
        /// <param name="tipoEvento"></param>
        /// <param name="cartaCorrecaoSequencia"></param>
        /// <param name="cartaCorrecaoDescricao"></param>
        /// <returns></returns>
        public static InfEventoEnv Criar(int cartaCorrecaoCodigoIbgeUfEmitente, TipoAmbiente configuracaoTipoAmbiente, string cpfCnpj, string cartaCorrecaoChaveAcessoNFe,
        DateTime dataHoraEvento, EventoNFe tipoEvento, int cartaCorrecaoSequencia, string cartaCorrecaoDescricao)
        {

            return new InfEventoEnv(cartaCorrecaoCodigoIbgeUfEmitente, configuracaoTipoAmbiente, cpfCnpj, cartaCorrecaoChaveAcessoNFe,
                dataHoraEvento, tipoEvento, cartaCorrecaoSequencia, cartaCorrecaoDescricao);
        }

        /// <summary>
        /// Identificador da tag a ser assinada. Informar a concatenação dos campos, precedida do literal “ID”, conforme leiaute:
        /// eventMMMMMMMMMMMMMMMAAAAMMDD-ORG-TP-SEQ-EVT
        /// “ID” + tpEvento + chave da NF-e + nSeqEvento
        /// </summary>
        [XmlIgnore]
        public string Id { get; set; }

        /// <summary>
        /// Identificador da tag a ser assinada. Informar a concatenação dos campos, precedida do literal “ID”, conforme leiaute:
        /// eventMMMMMMMMMMMMMMMAAAAMMDD-ORG-TP-SEQ-EVT
        /// “ID” + tpEvento + chave da NF-e + nSeqEvento
        /// </summary>
        [XmlAttribute(AttributeName = "Id")]
        public string stringId
        {
            // The getter rebuilds Id on every read, so a value set earlier is replaced. Example:
            // type 110110, key K, sequence 1 gives "ID110110K01"; sequences above 99 get three
            // digits.
            get => Id = string.Format("ID{0}{1}{2:00}", this.tpEvento, this.chNFe, this.nSeqEvento);
            set => this.Id = value;
        }

        /// <summary>
        /// Código do orgão de recepção do Evento, utilizar a Tabela do IBGE
        /// </summary>
        [XmlElement(ElementName = "cOrgao")]
        public int cOrgao { get; set; }

        /// <summary>
        /// Identificação do Ambiente (Produção |Homologação)
        /// </summary>
        [XmlElement(ElementName = "tpAmb")]
        public int tbAmb { get; set; }

        /// <summary>
        /// Informar o CNPJ do autor do evento
        /// </summary>
        [XmlElement(ElementName = "CNPJ")]
        public string CNPJ { get; set; }

        /// <summary>
        /// Informar o CPF do autor do evento
        /// </summary>
        [XmlElement(ElementName = "CPF")]
        public string CPF { get; set; }

        /// <summary>
        /// Chave de Acesso da NF-e vinculada ao evento.
        /// Grupo opcional para evento de XML da NF-e n?autorizado
        /// </summary>
        [XmlElement(ElementName = "chNFe")]
        public string chNFe { get; set; }

        [XmlIgnore]
        public DateTime dhEvento { get; set; }

        /// <summary>
        /// Data e hora do evento no formato AAAA-MM-DDTHH:MM:SSTZD (UTC)
        /// </summary>
        [XmlElement(ElementName = "dhEvento")]
        public string stringDhEvento
        {
            // A MinValue date leaves the element out; otherwise the local offset is appended, e.g.
            // "2024-03-05T14:30:00-03:00". The offset comes from the machine's time zone for a
            // local or unspecified DateTime.
            get => this.dhEvento == DateTime.MinValue
                            ? null
                            : string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", this.dhEvento, this.dhEvento, this.dhEvento);

            set => this.dhEvento = value.FormatarDataHora('-', 'T', ':');
        }

        private int _tpEvento;

        /// <summary>
        /// Tipos de eventos que foram implementados:
        /// Codigo do tipo de evento
        /// Descrição do Evento        
        /// 110110 Carta de Correção
        /// 110111 Cancelamento
        /// 210200 Confirmação da Operação		
        /// 210210 Ciência da Operação		
        /// 210220 Desconhecimento da Operação		
        /// 210240 Operação não Realizada		
        /// /// </summary>
        [XmlElement(ElementName = "tpEvento")]
        public int tpEvento
        {
            // Setting the type also sets descEvento; for types not listed the earlier descEvento
            // stays as it was.
            set
            {
                this._tpEvento = value;
                switch (this._tpEvento)
                {
                    case 110110:
                        detEvento.descEvento = "Carta de Correcao";
                        // xCondUso is filled only for the correction letter; other types leave it
                        // null so the element is omitted.
                        detEvento.xCondUso = "A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N, de 15 de dezembro de 1970 e pode ser " +
                                             "utilizada para regularizacao de erro ocorrido na emissao de documento fiscal, desde que o erro nao esteja relacionado com: I - as variaveis que " +
                                             "determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da operacao ou da prestacao; II - a " +
                                             "correcao de dados cadastrais que implique mudanca do remetente ou do destinatario; III - a data de emissao ou de saida.";
                        break;
                    case 110111:
                        detEvento.descEvento = "Cancelamento";
                        break;
                    case 110112:
                        detEvento.descEvento = "Cancelamento por substituicao";
                        break;
                    case 210200:
                        detEvento.descEvento = "Confirmacao da Operacao";
                        break;
                    case 210210:
                        detEvento.descEvento = "Ciencia da Operacao";
                        break;
                    case 210220:
                        detEvento.descEvento = "Desconhecimento da Operacao";
                        break;
                    case 210240:
                        detEvento.descEvento = "Operacao nao Realizada";
                        break;
                    case 110750:
                        detEvento.descEvento = "ECONF";
                        break;
                    case 110751:
                        detEvento.descEvento = "Cancelamento Conciliação Financeira";
                        break;
                }
            }
            get => this._tpEvento;
        }

        /// <summary>
        /// Número sequencial do evento para o mesmo tipo de evento.
        /// Para maioria dos eventos esse número sempre será igual a 1
        /// Para alguns outros como a Manifestação do Destinatario pode ser mais que uma opção de cancelamento
        /// </summary>
        [XmlElement(ElementName = "nSeqEvento")]
        public int nSeqEvento { get; set; }

        /// <summary>
        /// Atributo versão do evento.
        /// </summary>
        [XmlIgnore]
        public double VerEvento { get; set; }

        /// <summary>
        /// Atributo versão do evento.
        /// </summary>
        [XmlElement(ElementName = "verEvento")]
        public string stringVerEvento
        {
            get => this.VerEvento.ToString("F2", CultureInfo.InvariantCulture);

            set => this.VerEvento = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Tag de encapsulamento para o preenchimento das informações específicas do evento
        /// Essa tag existe em todas as classes, portando consulta, envio ou retorno.
        /// </summary>
        [XmlElement(ElementName = "detEvento")]
        public DetEventoEnv detEvento { get; set; }
    }
}
