/*
 * Purpose of issue code 1, the first entry of FinalidadesEmissaoNFe.Dados, found by
 * ObterPorCodigo(1).
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe
{
    /// <summary>
    /// NF-e normal (code 1).
    /// </summary>
    public class NFeNormal : FinalidadeEmissaoNFe
    {
        public NFeNormal() : base(1, "NF-e normal")
        {
        }
    }
}
