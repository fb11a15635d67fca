namespace MelriRa.Domain.Main.Resources
{
    /// <summary>
    /// Messages of the domain's rules. The exception texts with placeholders take the field and the
    /// class name, in that order.
    /// </summary>
    public static class Messages
    {
        public static string exception_Invalido => "{0} inválido em {1}.";

        public static string exception_NaoPodeSerNulo => "{0} não pode ser nulo em {1}.";

        public static string exception_ValorIgualAZero => "{0} não pode ser igual a zero em {1}.";

        public static string exception_Parcela_Invalida_Quitacao => "Somente parcelas pendentes podem ser quitadas.";

        public static string exception_Parcela_Invalida_MovimentoConta => "A situação da parcela não permite gerar o movimento da conta.";

        public static string exception_Parcela_Invalida_Renegociar => "Somente parcelas pendentes podem ser renegociadas.";

        public static string exception_Parcela_Invalida_Estorno => "Somente parcelas quitadas podem ser estornadas.";

        public static string exception_Parcela_Invalida_Efetivacao => "Somente parcelas aguardando podem ser efetivadas.";

        public static string exception_Parcela_Invalida_Cancelamento => "Somente parcelas pendentes podem ser canceladas.";

        /// <summary>Takes the class built and the class the document model belongs to.</summary>
        public static string exception_ModeloDocumentoInformadoParaClasseForaDoPadrao => "O modelo de documento informado para {0} não é o da classe {1}.";

        public static string exception_CodigosIguais => "O código de barras não pode ser igual ao código interno.";

        public static string exception_CodigosBarrasECodigoBarrasAlternativoIguais => "O código de barras não pode ser igual a um código de barras alternativo.";

        public static string unidade_medida_exception_DescricaoSiglaDiferente => "A descrição e a sigla da unidade de medida devem ser diferentes.";

        public static string Label_RegistrosPorPaginaProdutoServico => "Registros por página de produtos e serviços";

        public static string Label_RegistrosPorPaginaPessoa => "Registros por página de pessoas";

        /// <summary>The name of the service item class, which the CFOP totals leave out.</summary>
        public static string Servico => "Servico";
    }
}
