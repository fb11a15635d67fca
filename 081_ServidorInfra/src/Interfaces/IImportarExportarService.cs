/*
 * Declares collection export into a directory and import from a file; the import flag defaults to
 * false when omitted.
 */
namespace Servidor.Infra.Interfaces
{
    public interface IImportarExportarService
    {
        void ExportarColecao(string diretorio, string colecao);
        void ImportarColecao(string arquivo, string colecao, bool excluirColecaoAntesDeImportar = false);
    }
}
