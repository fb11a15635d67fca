namespace MelriRa.Infrastructure.Crosscutting.Resources
{
    /// <summary>
    /// Messages shown to the user. The exception texts take the field and the class name.
    /// </summary>
    public static class Messages
    {
        public static string exception_Invalido => "{0} inválido em {1}.";

        public static string AcessoNegado => "Acesso negado.";

        public static string DocumentoJaCadastrado => "Documento já cadastrado. Deseja continuar?";

        public static string UnidadeFederacaoJaCadastrada => "Unidade federativa já cadastrada.";

        public static string SuportaSomenteMovimentacaoExportacao => "Somente movimentações de exportação são aceitas.";
    }
}
