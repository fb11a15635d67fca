namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Classe de consumo de energia elétrica ou gás
    /// </summary>
    public enum ClasseDeConsumoDeEnergiaEletricaOuGas
    {
        /// <summary>
        /// The numbers are the coded values, not list positions; 9 to 98 are unused.
        /// </summary>
        Comercial = 1,
        ConsumoProprio = 2,
        IluminacaoPublica  = 3,
        Industrial = 4,
        PoderPublico = 5,
        Residencial = 6,
        Rural = 7,
        ServicoPublico = 8,
        /// <summary>
        /// Deliberately 99, not 9; renumbering it would change the coded value.
        /// </summary>
        AguaCanalizada = 99
    }
}
