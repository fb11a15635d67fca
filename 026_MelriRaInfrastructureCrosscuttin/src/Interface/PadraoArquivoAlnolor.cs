using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    /// <summary>
    /// Layout of the Alnolor scale file with nutrition data.
    /// </summary>
    public enum PadraoArquivoAlnolor
    {
        [Descricao("MGV6")]
        Mgv6 = 0,
        [Descricao("MGV7")]
        Mgv7 = 1,
        P1 = 2
    }
}
