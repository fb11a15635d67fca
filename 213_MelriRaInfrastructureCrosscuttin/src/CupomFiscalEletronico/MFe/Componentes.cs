/*
 * Component names passed to Componente's constructor; Vfpe uses the VFP-e one for every request.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class Componentes
    {
        public const string Mfe = "MF-e";
        public const string Vfpe = "VFP-e";
        public const string Nfce = "NFCE";
    }
}
