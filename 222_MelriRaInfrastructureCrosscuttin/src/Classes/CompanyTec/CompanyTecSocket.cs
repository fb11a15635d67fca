/*
 * Builds a CompanyTec device reached over TCP. It takes the IP address and port from the
 * communication's first configuration and hands them to a CompanyTecSocketPort.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec
{
    public class CompanyTecSocket : CompanyTecDefault
    {
        public CompanyTecSocket(IConcentradorComunicacao comunicacao) : base(comunicacao)
        {
            // Only the first configuration is read, so an empty list or a configuration of another
            // type ends in the exception below.
            var configIp = Comunicacao.Configuracoes.FirstOrDefault() as ConcentradorConfiguracaoIp;
            if (configIp == null)
            {
                throw new Exception("Configuração inválida");
            }

            Porta = new CompanyTecSocketPort(configIp.Ip, configIp.Porta);
        }
    }
}
