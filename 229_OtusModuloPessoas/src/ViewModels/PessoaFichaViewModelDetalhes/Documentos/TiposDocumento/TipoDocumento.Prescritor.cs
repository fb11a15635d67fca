/*
 * Adds the prescriber code that DocumentosPrescritor.Obter matches against.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public abstract class DocumentoPrescritor : TipoDocumento
    {
        public abstract int CodigoDocumentoPrescritor { get; }
    }
}
