/*
 * Stores a restriction-version counter in the Sequencia document whose Id is "VersaoRestricao".
 * Reading it yields 0 when that document does not exist. Updating it creates the document if
 * needed and overwrites Contador with the given value instead of incrementing it.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using System;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class PerfilRepositoryWrite : RepositoryWrite<Perfil>, IPerfilRepositoryWrite
    {
        public long ObterSequenciaVersaoRestricao()
        {
            return GetCollection<Sequencia, string>().Find(x => x.Id.Equals("VersaoRestricao")).FirstOrDefault()?.Contador ?? 0;
        }

        public void AtualizarSequenciaVersaoRestricao(long ultimo)
        {
            var collection = GetCollection<Sequencia, string>();

            collection.FindOneAndUpdate(x => x.Id.Equals("VersaoRestricao"), Builders<Sequencia>.Update.Set(x => x.Contador, ultimo), new FindOneAndUpdateOptions<Sequencia>()
            {
                IsUpsert = true
            });
        }
    }
}
