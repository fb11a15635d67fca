/*
 * Holds the user-facing message texts and integer settings that the TEF code shares, as
 * compile-time constants.
 */
namespace MelriRa.Infrastructure.Crosscutting.Tef.Constants
{
    public static class TefConstante
    {
        #region Constantes

        /// <summary>
        /// Contains a {0} placeholder, so it must go through string.Format with one argument before
        /// it is shown.
        /// </summary>
        public const string Mensagemerronaoativo = "O gerenciador padrão {0} não está ativo!";

        public const string Mensagemerrosemrequisicao = "Nenhuma requisição iniciada";

        public const string Mensagemerroecfnaoresponde = "ECF não responde";

        public const string Mensagemimprimirnovamente = "Deseja imprimir novamente?";

        public const string Mensagemerroecfnaolivre = "ECF não está LIVRE";

        public const string Mensagemimpressoranaofiscal = "Impressão concluída com sucesso?";

        /// <summary>
        /// Being const, these values are copied into each assembly that uses them at compile time,
        /// so changing one requires rebuilding those callers.
        /// </summary>
        public const int Esperasts = 20;

        public const int Esperasleep = 3;

        public const int Numerovias = 2;

        public const int EsperaMinimaMensagemFinal = 3;

        #endregion
    }
}
