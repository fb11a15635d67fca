/*
 * Data contract storing TCP/IP settings: the address and port from any TcpIp, plus mask, gateway
 * and DNS only when the source is a TcpIpAll.
 */
using MelriRa.Other.PostoService.Infraestrutura.Types;
using System.Runtime.Serialization;

namespace MelriRa.Other.PostoService.Infraestrutura
{
    [DataContract]
    public class XmlTcpIp:XmlTipoComunicacao
    {
        public XmlTcpIp(TcpIp tcpIp)
        {
            Ip =tcpIp.Ip;
            Porta = tcpIp.Porta;

            var tcpIpAll = tcpIp as TcpIpAll;
            // For a plain TcpIp the three extra fields stay null, and TcpIpAll's loading
            // constructor copies those nulls back.
            if (tcpIpAll == null) return;
            Mascara = tcpIpAll.Mascara;
            Gateway = tcpIpAll.Gateway;
            DNS = tcpIpAll.DNS;
        }

        [DataMember]
        public string Ip { get; set; }
        [DataMember]
        public int Porta { get; set; }
        [DataMember]
        public string Mascara { get; set; }

        [DataMember]
        public string Gateway { get; set; }

        [DataMember]
        public string DNS { get; set; }
    }
}
