namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    /// <summary>
    /// ISS due by tax substitution, read with the normal ISS amounts.
    /// </summary>
    public interface IISSSubstituto : IISSNormal
    {
    }
}
