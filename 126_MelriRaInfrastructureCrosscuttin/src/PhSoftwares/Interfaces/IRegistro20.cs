namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces
{
    /// <summary>
    /// A document header record (20E for entries, 20S for exits) that the file holds in its
    /// Registros20 list and writes with its child records.
    /// </summary>
    public interface IRegistro20 : IRegistro
    {
    }
}
