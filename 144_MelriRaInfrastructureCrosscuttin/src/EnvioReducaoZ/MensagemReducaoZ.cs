/*
 * Extends Mensagem with an Ecf block, created up front so ReducaoZ can reach Ecf.DadoReducaoZ
 * without null checks.
 */
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ
{
	public class MensagemReducaoZ : Mensagem
    {
        public MensagemReducaoZ()
        {
            Ecf = new Ecf();
        }

        public Ecf Ecf { get; set; }
        

    }
}
