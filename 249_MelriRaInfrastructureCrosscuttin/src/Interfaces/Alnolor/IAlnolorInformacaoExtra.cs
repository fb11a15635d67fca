/*
 * Read-only extra-information record; its long Codigo matches the type of
 * IAlnolor.CodigoInformacaoExtraDoItem.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor
{
    public interface IAlnolorInformacaoExtra : IRegistro
    {
        long Codigo { get; }
        string Descricao { get; }
        string Informacao { get; }
    }
}
