namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of operation of a document.
    /// </summary>
    public enum TiposOperacao
    {
        Nenhuma = 0,
        EntradaProdutos = 1,
        Credito = 2,
        Debito = 3,
        FornecimentoMaterial = 4,
        FornecimentoMaterialImplantacao = 5,
        OperacaoComBens = 6
    }
}
