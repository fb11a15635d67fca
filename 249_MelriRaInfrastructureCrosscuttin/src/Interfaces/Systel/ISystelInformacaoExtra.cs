/*
 * Extra-information record keyed by a long Codigo, the type that
 * ISystel.CodigoInformacaoExtraDoItem uses.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Systel
{
    public interface ISystelInformacaoExtra : IRegistro
    {
        long Codigo { get; }
        string Descricao { get; }
        string Informacao { get; }
    }
}
