/*
 * Typed Texto setting holding a digital certificate thumbprint, with the given value passed
 * alongside a fixed Portuguese label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class CertificadoDigitalNFeThumbPrint : Texto
    {
        public CertificadoDigitalNFeThumbPrint(string valor) : base(valor, "ThumbPrint do certificado digital")
        {
        }

        public CertificadoDigitalNFeThumbPrint() 
        {
        }
    }
}
