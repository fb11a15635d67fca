/*
 * Hiro concentrator variant for serial links. It requires a ConcentradorConfiguracaoCom and writes
 * its port into the Hiro settings under the serial communication type.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using Hiro.Enumeracoes;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Hiro
{
    public class HiroSerial : HiroDefault
    {
        public HiroSerial(IConcentradorComunicacao comunicacao)
            : base(comunicacao)
        {
            // Throws when the first configuration is missing or of another type, so a bad setup
            // fails during construction.
            var configuracoesCom = Comunicacao.Configuracoes.FirstOrDefault() as ConcentradorConfiguracaoCom;
            if (configuracoesCom == null)
            {
                throw new Exception("Configuração inválida");
            }

            // Of the nine settings slots, only the first holds a value, the port, and the other
            // eight are empty strings.
            this.hiroDll.SetConfiguracoesNoRegistro(ETipoComunicacao.Serial, new[] { configuracoesCom.Porta, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty });
        }
    }
}
