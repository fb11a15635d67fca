namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces
{
    /// <summary>
    /// The transport document record of a header (47E for entries, 47S and its kinds for exits).
    /// </summary>
    public interface IRegistro47 : IRegistro
    {
    }
}
