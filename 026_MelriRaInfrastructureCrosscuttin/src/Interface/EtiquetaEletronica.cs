using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    /// <summary>
    /// Brand of electronic shelf label whose file the label generator writes.
    /// </summary>
    public enum EtiquetaEletronica
    {
        [Descricao("ChineseCom")]
        ChineseCom = 0,
        [Descricao("Pricer")]
        Pricer = 1
    }
}
