namespace MelriRa.Application.Main.Resources
{
    /// <summary>
    /// Messages of the application services. The exception texts take the field or the class
    /// that was refused.
    /// </summary>
    public static class Messages
    {
        public static string exception_Invalido => "{0} inválido.";

        public static string exception_Invalida => "Informação {0} inválida.";

        public static string exception_NaoPodeSerNulo => "{0} não pode ser nulo.";

        public static string exception_UsuarioNaoLocalizado => "Usuário não localizado.";

        public static string exception_CredenciaisInvalidas => "Usuário ou senha inválidos.";

        public static string exception_AcessoNegado => "Acesso negado.";
    }
}
