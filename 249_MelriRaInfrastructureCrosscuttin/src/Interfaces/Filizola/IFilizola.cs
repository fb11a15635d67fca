/*
 * Read-only Filizola product record with the same five fields as IElgin, written by
 * Filizola.Layout in the same order and sizes.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Filizola
{
    public interface IFilizola : IRegistro
    {
        string CodigoInterno { get; }
        MedidaDoProdutoBalanca TipoMedidaDoProduto { get; }
        string Descricao { get; }
        decimal PrecoVenda { get; }
        int DiasValidade { get; }
    }
}
