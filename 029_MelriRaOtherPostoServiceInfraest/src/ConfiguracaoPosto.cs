/*
 * Holds a station's concentrator brand, communication settings, server IP, company id, local IP
 * and start-minimized flag as a data contract. Use starts from Criar; each Com method then sets
 * one value on the current object and returns a new copy holding all current values, so calls
 * chain. ComTipoComunicacao converts a runtime communication type into its Xml counterpart before
 * storing it.
 */
using System.Runtime.Serialization;

using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Other.PostoService.Infraestrutura.Types;

namespace MelriRa.Other.PostoService.Infraestrutura
{
    [DataContract]
    public class ConfiguracaoPosto
    {
        public ConfiguracaoPosto()
        {
        }

        /// <summary>
        /// Only Build calls this, to copy all six values into a new instance.
        /// </summary>
        private ConfiguracaoPosto(
            MarcaConcentrador marcaConcentrador,
            XmlTipoComunicacao tipoComunicacao,
            string ipServidor,
            string idEmpresa,
            string ip,
            bool iniciarMinimizado)
        {
            MarcaConcentrador = marcaConcentrador;
            TipoComunicacao = tipoComunicacao;
            IpServidor = ipServidor;
            IdEmpresa = idEmpresa;
            Ip = ip;
            IniciarMinimizado = iniciarMinimizado;
        }

        /// <summary>
        /// The data contract serializer can also fill the DataMember properties that have protected
        /// setters when reading.
        /// </summary>
        [DataMember]
        public MarcaConcentrador MarcaConcentrador { get; set; }
        [DataMember]
        public string IpServidor { get; protected set; }
        [DataMember]
        public XmlTipoComunicacao TipoComunicacao { get; set; }
        [DataMember]
        public string IdEmpresa { get; set; }
        [DataMember]
        public string Ip { get; protected set; }
        [DataMember]
        public bool IniciarMinimizado { get; protected set; }

        /// <summary>
        /// Computed and not serialized: a null, empty or blank IpServidor such as "  " means not
        /// configured.
        /// </summary>
        public bool PostoConfigurado => !string.IsNullOrWhiteSpace(IpServidor);

        public static ConfiguracaoPosto Criar() => new ConfiguracaoPosto();

        /// <summary>
        /// The receiver is changed too, so the original and the returned copy both carry the new
        /// brand.
        /// </summary>
        public ConfiguracaoPosto ComMarca(MarcaConcentrador marcaConcentrador)
        {
            MarcaConcentrador = marcaConcentrador;

            return Build();
        }

        /// <summary>
        /// The first matching runtime type picks the Xml wrapper, and Fcm and IDcode are passed on
        /// as Master. Any other type, or null, leaves TipoComunicacao unchanged.
        /// </summary>
        public ConfiguracaoPosto ComTipoComunicacao(TipoComunicacao tipoComunicacao)
        {
            if (tipoComunicacao is TcpIp)
            {
                TipoComunicacao = new XmlTcpIp((TcpIp)tipoComunicacao);
            }
            else if (tipoComunicacao is Serial)
            {
                TipoComunicacao = new XmlSerial((Serial)tipoComunicacao);
            }
            else if (tipoComunicacao is Usb)
            {
                TipoComunicacao = new XmlUsb();
            }
            else if (tipoComunicacao is Fcm)
            {
                TipoComunicacao = new XmlFcm((Master)tipoComunicacao);
            }
            else if (tipoComunicacao is IDcode)
            {
                TipoComunicacao = new XmlIDcode((Master)tipoComunicacao);
            }
            else if (tipoComunicacao is ConfiguracaoNaoNecessaria)
            {
                TipoComunicacao = new XmlConfiguracaoNaoNecessaria();
            }

            return Build();
        }

        public ConfiguracaoPosto ComIpServidor(string ipServidor)
        {
            IpServidor = ipServidor;

            return Build();
        }

        public ConfiguracaoPosto ComIdEmpresa(string idEmpresa)
        {
            IdEmpresa = idEmpresa;

            return Build();
        }

        public ConfiguracaoPosto ComIp(string ip)
        {
            Ip = ip;

            return Build();
        }

        public ConfiguracaoPosto ComIniciarMinimizado(bool iniciarMinimizado)
        {
            IniciarMinimizado = iniciarMinimizado;

            return Build();
        }

        /// <summary>
        /// Later assignments on either instance don't reach the other, though both share the same
        /// TipoComunicacao object.
        /// </summary>
        private ConfiguracaoPosto Build() => new ConfiguracaoPosto(MarcaConcentrador, TipoComunicacao, IpServidor, IdEmpresa, Ip, IniciarMinimizado);
    }
}
