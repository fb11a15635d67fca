namespace MelriRa.Infrastructure.Crosscutting.Right
{
    /// <summary>
    /// Codes of the rights a module offers and a profile restricts; a right's Valor is its code.
    /// The numbering is the one stored in profiles and authorizations.
    /// </summary>
    public static class Direitos
    {
        public const int bVisualizar = 1;
        public const int bAtualizar = 3;
        public const int bPermitirVenderAcimaDoLimiteDeDesconto = 33;
    }
}
