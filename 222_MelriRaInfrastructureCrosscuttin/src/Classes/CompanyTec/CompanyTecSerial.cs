using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec
{
    /// <summary>
    /// A CompanyTec controller on a serial port; only the first configuration entry is read, and it
    /// must be a serial configuration. No serial port of the controller is in the source, so Porta
    /// stays unset.
    /// </summary>
    public class CompanyTecSerial : CompanyTecDefault
    {
        public CompanyTecSerial(IConcentradorComunicacao comunicacao) : base(comunicacao)
        {
            if (!(Comunicacao.Configuracoes.FirstOrDefault() is ConcentradorConfiguracaoCom))
            {
                throw new Exception("Configuração inválida");
            }
        }
    }
}
