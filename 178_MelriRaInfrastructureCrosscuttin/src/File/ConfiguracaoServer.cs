using System.Windows;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    [DataContract]
    public class ConfiguracaoServer
    {
        public static ConfiguracaoServer Criar()
        {
            return new ConfiguracaoServer();
        }

        public ConfiguracaoServer()
        {
            Ip = "127.0.0.1";
            Porta = 12221;
            EstadoDeInicializacaoDoServidor = WindowState.Normal;
        }

        private ConfiguracaoServer(
            string ip = "127.0.0.1", 
            int porta = 12221, 
            WindowState estadoDeInicializacaoDoServidor = WindowState.Normal)
        {
            Ip = ip;
            Porta = porta;
            EstadoDeInicializacaoDoServidor = estadoDeInicializacaoDoServidor;
        }

        /// <summary>
        /// Copies the three current values into a new instance through the private constructor.
        /// </summary>
        private ConfiguracaoServer Build()
        {
            return new ConfiguracaoServer(
                Ip,
                Porta,
                EstadoDeInicializacaoDoServidor);
        }

        public ConfiguracaoServer ComIp(string ip)
        {
            Ip = ip;
            return Build();
        }

        public ConfiguracaoServer ComPorta(int porta)
        {
            Porta = porta;
            return Build();
        }

        public ConfiguracaoServer ComEstadoDeInicializacaoDoServidor(WindowState estadoDeInicializacaoDoServidor)
        {
            EstadoDeInicializacaoDoServidor = estadoDeInicializacaoDoServidor;
            return Build();
        }

        /// <summary>
        /// These three DataMember properties make up the whole serialized state of the contract.
        /// </summary>
        [DataMember]
        public string Ip { get; protected set; }
        [DataMember]
        public int Porta { get; protected set; }
        [DataMember]
        public WindowState EstadoDeInicializacaoDoServidor { get; protected set; }
    }
}
