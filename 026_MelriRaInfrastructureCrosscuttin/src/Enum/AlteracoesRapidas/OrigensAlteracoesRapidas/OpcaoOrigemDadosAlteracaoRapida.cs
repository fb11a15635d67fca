namespace MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.OrigensAlteracoesRapidas
{
    /// <summary>
    /// Where the records of a quick change come from.
    /// </summary>
    public enum OpcaoOrigemDadosAlteracaoRapida
    {
        Produtos = 0,
        Pessoa = 1,
        Recebimentos = 2,
        Pessoas = 3,
        ProdutosImportarXML = 4,
        NcmNaoEncontradoValor103 = 5,
        SelecionarProdutosServicos = 6,
        Recebimento = 7
    }
}
