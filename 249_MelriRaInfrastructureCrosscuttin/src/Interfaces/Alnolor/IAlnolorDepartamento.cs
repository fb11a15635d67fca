using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor
{
    /// <summary>
    /// Department for Alnolor items, with a numeric code.
    /// </summary>
    public interface IAlnolorDepartamento : IRegistro
    {
        int Codigo { get; }
        string Descricao { get; }
    }
}
