
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    /// <summary>
    /// Adds no members; exists to type recovered Reduction Z data apart from EcfDadosReducaoZ.
    /// </summary>
    public class EcfDadosRecuperadosReducaoZ : EcfDadosReducaoZ
    {
        #region CONSTRUTORES

        public EcfDadosRecuperadosReducaoZ()
        {
        }

        #endregion CONSTRUTORES
    }
}
