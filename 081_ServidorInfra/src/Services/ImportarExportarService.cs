/*
 * Exports a collection to a directory, or imports one from a file, through a single
 * ImportarExportarDados helper created in the constructor. Both calls pass the default MongoDB
 * database name and DatabaseUtil.DefaultPass.
 */
using MelriRa.Infrastructure.Crosscutting.Function.ImportarExportar;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services
{
    public class ImportarExportarService : IImportarExportarService
    {
        private readonly ImportarExportarDados _importarExportarDados;

        public ImportarExportarService()
        {
            _importarExportarDados = ImportarExportarDados.Criar();
        }

        public void ExportarColecao(string diretorio, string colecao)
        {
            _importarExportarDados.ExportarCollection(diretorio, Util<string>.GetDefaultMongoDbDatabaseName(), DatabaseUtil.DefaultPass, colecao);
        }

        public void ImportarColecao(string arquivo, string colecao, bool excluirColecaoAntesDeImportar)
        {
            // The delete-before-import flag is passed to the helper unchanged.
            _importarExportarDados.ImportarCollection(arquivo, Util<string>.GetDefaultMongoDbDatabaseName(), DatabaseUtil.DefaultPass, colecao, excluirColecaoAntesDeImportar);
        }
    }
}
