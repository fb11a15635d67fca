namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Indicador de operações de substituição tributária
    /// </summary>
    public enum IndicadorDeMovimentoSt
    {
        /// <summary>
        /// Sem operações com ST
        /// </summary>
        SemOperacoesComST = 0,

        /// <summary>
        /// Com operações de ST
        /// </summary>
        ComOperacoesDeST = 1
    }
}
