namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Tipo de assinante de energia e gás
    /// </summary>
    public enum TipoDeAssinante
    {
        /// <summary>
        /// Values start at 1, so an unset field (0) matches no member.
        /// </summary>
        ComercialIndustrial = 1,
        PoderPublico = 2,
        ResidencialPessoaFisica = 3,
        Publico = 4,
        SemiPublico = 5,
        Outros = 6
    }
}
