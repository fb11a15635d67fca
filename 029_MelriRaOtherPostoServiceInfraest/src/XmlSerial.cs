/*
 * Data contract that stores only the port name currently selected in a Serial option's list.
 */
using MelriRa.Other.PostoService.Infraestrutura.Types;
using System.Runtime.Serialization;

namespace MelriRa.Other.PostoService.Infraestrutura
{
    [DataContract]
    public class XmlSerial:XmlTipoComunicacao
    {
        public XmlSerial(Serial serial)
        {
            Porta = serial.Porta.ItemSelecionado;
        }

        [DataMember]
        public string Porta { get; set; }
    }
}
