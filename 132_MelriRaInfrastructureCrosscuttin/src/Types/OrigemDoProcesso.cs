namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Identificação do órgão emissor do ato concessório
    /// </summary>
    public enum OrigemDoProcesso
    {
        /// <summary>
        /// Sefaz
        /// </summary>
        Sefaz = 0,

        /// <summary>
        /// Justiça federal
        /// </summary>
        JusticaFederal = 1,

        /// <summary>
        /// Justiça estadual
        /// </summary>
        JusticaEstadual = 2,

        /// <summary>
        /// Secex/SRF
        /// </summary>
        SecexSRF = 3,

        /// <summary>
        /// Outros
        /// </summary>
        Outros = 9,

        /// <summary>
        /// Não especificado
        /// </summary>
        Nenhum = -1
    }
}
