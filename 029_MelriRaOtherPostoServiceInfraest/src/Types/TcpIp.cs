/*
 * Two TCP/IP communication options. TcpIp holds an address and port, loading them from a saved
 * XmlTcpIp when one is present. TcpIpAll adds mask, gateway and DNS, loaded the same way after the
 * base constructor runs. Both report XmlTcpIp as their stored type, and XmlTcpIp checks for
 * TcpIpAll to copy the extra fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    public class TcpIp : TipoComunicacao
    {
        public TcpIp()
        {

        }
        /// <summary>
        /// When the saved type is not XmlTcpIp, Ip and Porta keep their defaults, which for Porta
        /// is 0.
        /// </summary>
        public TcpIp(ConfiguracaoPosto configuracaoPosto):this()
        {
            var tcpIpValidar = configuracaoPosto.TipoComunicacao as XmlTcpIp;
            if (tcpIpValidar == null) return;

            Ip = tcpIpValidar.Ip;
            // A saved port of zero or below falls back to 3100; for example, 0 becomes 3100 while
            // 502 stays 502.
            Porta = tcpIpValidar.Porta > 0 ? tcpIpValidar.Porta : 3100;
        }

        /// <summary>
        /// With AllowEmptyStrings false, an empty Ip counts as missing just like null.
        /// </summary>
        [Required(ErrorMessage = "O campo 'Ip' é obrigatório",AllowEmptyStrings = false)]
        public string Ip
        {
            get { return GetProperty(() => Ip); }
            set { SetProperty(() => Ip,value);
            }
        }
       
        /// <summary>
        /// The declared range is 1 to 65536, so the default port 0 fails with the "required"
        /// message.
        /// </summary>
        [Range(1, 65536, ErrorMessage = "O campo 'Porta' é obrigatório")]
        public int Porta
        {
            get { return GetProperty(() => Porta); }
            set { SetProperty(() => Porta, value); }
        }
        public override string Descricao => "TCP/IP";
        public override Type TipoXml => typeof(XmlTcpIp);
    }
    public class TcpIpAll:TcpIp
    {
        public TcpIpAll()
        {

        }
        /// <summary>
        /// TcpIp's loading runs first. The cast is repeated because the base constructor returns
        /// without reporting whether it found an XmlTcpIp.
        /// </summary>
        public TcpIpAll(ConfiguracaoPosto configuracaoPosto):base(configuracaoPosto)
        {
            var tcpValidar = configuracaoPosto.TipoComunicacao as XmlTcpIp;
            if (tcpValidar == null) return; 

            Mascara = tcpValidar.Mascara;
            Gateway = tcpValidar.Gateway;
            DNS = tcpValidar.DNS;
        }

        [Required(ErrorMessage = "O campo 'Mascara' é obrigatório", AllowEmptyStrings = false)]
        public string Mascara
        {
            get { return GetProperty(() => Mascara); }
            set
            {
                SetProperty(() => Mascara, value);
            }
        }
        [Required(ErrorMessage = "O campo 'Gateway' é obrigatório", AllowEmptyStrings = false)]
        public string Gateway
        {
            get { return GetProperty(() => Gateway); }
            set
            {
                SetProperty(() => Gateway, value);
            }
        }
        [Required(ErrorMessage = "O campo 'DNS' é obrigatório", AllowEmptyStrings = false)]
        public string DNS
        {
            get { return GetProperty(() => DNS); }
            set
            {
                SetProperty(() => DNS, value);
            }
        }
    }
}
