namespace MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo
{
    /// <summary>
    /// Whether a record of a layout file must be present, or which kind of record it is, as each
    /// layout names it.
    /// </summary>
    public enum TipoDeOcorrencia
    {
        Obrigatorio = 0,
        Opcional = 1,
        // Kinds named by the PAF-ECF records (100).
        Normal,
        Informacao,
        Inclusao,
        IncluirEstruturaEmArquivo,
        NaoAlteravel,
        Comercio,
        CupomFiscal,
        DesmembrarPeriodoISD,
        Operacao,
        Dados,
        // Kinds named by the livro caixa records (113).
        LinhaDetalhe,
        Trailler
    }
}
