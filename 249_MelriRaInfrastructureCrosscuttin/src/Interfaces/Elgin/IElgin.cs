/*
 * Read-only Elgin product record. Elgin.Layout writes these five fields in declaration order, and
 * BalancaArquivoElgin sorts items by CodigoInterno.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Elgin
{
    public interface IElgin : IRegistro
    {
        string CodigoInterno { get; }
        MedidaDoProdutoBalanca TipoMedidaDoProduto { get; }
        string Descricao { get; }
        decimal PrecoVenda { get; }
        int DiasValidade { get; }
    }
}
