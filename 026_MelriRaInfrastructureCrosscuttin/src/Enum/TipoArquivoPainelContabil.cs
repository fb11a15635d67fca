namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of file sent to the accounting panel.
    /// </summary>
    public enum TipoArquivoPainelContabil
    {
        Indefinido = 0,
        Relatorio = 1,
        ArquivoRelatorio = 2,
        RelatorioMensurado = 3,
        SpedFiscal = 4,
        Sintegra = 5,
        EfdContribuicao = 6,
        Fortes = 7,
        Alterdata = 8,
        Questor = 9,
        Dominio = 10,
        Efph = 11,
        MovimentosContas = 12,
        Csv = 13,
        RelatorioCsv = 14
    }
}
