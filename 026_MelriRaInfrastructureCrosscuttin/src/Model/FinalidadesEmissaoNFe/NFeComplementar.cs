/*
 * Purpose of issue code 2, returned new by FinalidadeEmissaoNFeFactory.Criar(2) through
 * FinalidadesEmissaoNFe.ObterPorCodigo.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe
{
    /// <summary>
    /// NF-e complementar (code 2).
    /// </summary>
    public class NFeComplementar : FinalidadeEmissaoNFe
    {
        public NFeComplementar() : base(2, "NF-e complementar")
        {
        }
    }
}
