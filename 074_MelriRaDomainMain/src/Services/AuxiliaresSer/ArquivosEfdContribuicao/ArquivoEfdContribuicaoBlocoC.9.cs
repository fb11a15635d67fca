namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    /// <summary>
    /// Declares no members, so instances carry no state or behavior.
    /// </summary>
    public partial class ArquivoEfdContribuicaoBlocoC
    {
    }
}
