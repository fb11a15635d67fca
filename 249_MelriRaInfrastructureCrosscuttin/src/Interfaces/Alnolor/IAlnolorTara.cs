using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor
{
    /// <summary>
    /// Tare record referenced by a Alnolor product's CodigoTara.
    /// </summary>
    public interface IAlnolorTara : IRegistro
    {
        int Codigo { get; }
        string Descricao { get; }
        decimal PesoTara { get; }
    }
}
