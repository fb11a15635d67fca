/*
 * Hiro concentrator variant for TCP/IP. It requires a ConcentradorConfiguracaoIp and writes its
 * network values into the Hiro settings.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using Hiro.Enumeracoes;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Hiro
{
    public class HiroSocket : HiroDefault
    {
        public HiroSocket(IConcentradorComunicacao comunicacao)
            : base(comunicacao)
        {
            // Throws when the first configuration is missing or is not an IP configuration.
            var configuracoesIp = Comunicacao.Configuracoes.FirstOrDefault() as ConcentradorConfiguracaoIp;
            if (configuracoesIp == null)
            {
                throw new Exception("Configuração inválida");
            }

            // The first three of the nine slots are empty, followed by IP, port as text, mask,
            // DNS, gateway and a final "0".
            this.hiroDll.SetConfiguracoesNoRegistro(ETipoComunicacao.TCPIP, new[] { string.Empty, string.Empty, string.Empty, configuracoesIp.Ip, configuracoesIp.Porta.ToString(), configuracoesIp.Mascara, configuracoesIp.Dns, configuracoesIp.Gateway, "0" });
        }
    }
}
