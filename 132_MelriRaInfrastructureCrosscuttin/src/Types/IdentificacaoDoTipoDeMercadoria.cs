namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Tipo de mercadoria, relacionando-a com o artigo 192 do RIPI
    /// </summary>
    public enum IdentificacaoDoTipoDeMercadoria
    {
        /// <summary>
        /// Starts at 1, so default(0) matches neither member.
        /// </summary>
        Bem = 1,
        Componente = 2
    }
}
