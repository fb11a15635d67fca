namespace MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe
{
    /// <summary>
    /// Builds a FinalidadeEmissaoNFe from its code.
    /// </summary>
    public class FinalidadeEmissaoNFeFactory
    {
        public static FinalidadeEmissaoNFeFactory Init() => new FinalidadeEmissaoNFeFactory();

        /// <summary>
        /// The value of the code; null when none has it.
        /// </summary>
        public FinalidadeEmissaoNFe Criar(int codigo) => FinalidadesEmissaoNFe.ObterPorCodigo(codigo);
    }
}
