namespace MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos
{
    /// <summary>
    /// The category of the vehicle combination of an MDF-e.
    /// </summary>
    public enum CategoriaCombinacaoVeicular
    {
        NaoVeiculoSemReboque = 0
    }
}
