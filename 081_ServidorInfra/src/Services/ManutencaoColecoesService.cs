/*
 * Forwards collection maintenance requests (dropping an index, renaming a collection, renaming a
 * field) to one ManutencaoColecoes instance. Every call targets the default MongoDB database name
 * and DatabaseUtil.DefaultPass, so callers supply only the collection and the names involved.
 */
using Servidor.Infra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Function.Indices;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core;

namespace Servidor.Infra.Services
{
    public class ManutencaoColecoesService : IManutencaoColecoesService
    {
        private readonly ManutencaoColecoes _manutencaoColecoesService;

        public ManutencaoColecoesService()
        {
            // The instance is created once here and reused by all three methods.
            _manutencaoColecoesService = ManutencaoColecoes.Criar();
        }

        public void RemoverIndiceColecao(string colecao, string nomeIndice)
        {
            // The database and DefaultPass are resolved on each call, so the caller cannot choose
            // a different database.
            _manutencaoColecoesService.RemoverIndiceCollection(Util<string>.GetDefaultMongoDbDatabaseName(),
                DatabaseUtil.DefaultPass, colecao, nomeIndice);
        }

        public void RenomearColecao(string colecao, string novoNome)
        {
            _manutencaoColecoesService.RenomearCollection(Util<string>.GetDefaultMongoDbDatabaseName(),
                DatabaseUtil.DefaultPass, colecao, novoNome);
        }

        public void RenomearCampoColecao(string colecao, string campo, string novoCampo)
        {
            _manutencaoColecoesService.RenomearCampoCollection(Util<string>.GetDefaultMongoDbDatabaseName(),
                DatabaseUtil.DefaultPass, colecao, campo, novoCampo);
        }
    }
}
