namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How the SPED fiscal file writes the records C100 and C170 of the documents.
    /// </summary>
    public enum RegistroC100eC170
    {
        C170Detalhado = 0,
        MesmoCfopC190 = 1,
        C100 = 2,
        Todos = 3,
        TodosSemItens = 4,
        ApenasComImpostos = 5,
        PorObservacaoCobranca = 6
    }
}
