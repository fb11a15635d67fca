/*
 * Gives InformacaoNutricional entities a sequential Codigo before they are added or updated. The
 * number comes from a Sequencia document keyed by the type's name, whose Contador is incremented
 * atomically by FindOneAndUpdate, so concurrent callers get distinct values. An entity whose code
 * is already positive keeps it.
 */
using MongoDB.Driver;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class InformacaoNutricionalRepositoryWrite : RepositoryWrite<InformacaoNutricional>, IInformacaoNutricionalRepositoryWrite
    {
        #region Public Methods

        public override void Add(InformacaoNutricional entity)
        {
            AdicionarCodigo(entity);
            base.Add(entity);
        }

        #endregion

        #region Private Methods

        private void AdicionarCodigo(InformacaoNutricional entity)
        {
            if (entity.Codigo > 0)
            {
                return;
            }

            var sequenciaCollection = GetCollection<Sequencia, string>();

            // Upsert creates the counter document on first use, and ReturnDocument.After returns
            // the incremented value, so the first code issued is 1.
            var busca = sequenciaCollection.FindOneAndUpdate<Sequencia>(x => x.Id.Equals(typeof(InformacaoNutricional).Name),
                Builders<Sequencia>.Update.Inc(x => x.Contador, 1),
                new FindOneAndUpdateOptions<Sequencia>() { IsUpsert = true, ReturnDocument = ReturnDocument.After });
            entity.SetarCodigo(busca.Contador);
        }

        public override void Update(InformacaoNutricional entity)
        {
            AdicionarCodigo(entity);
            base.Update(entity);
        }
        #endregion
    }
}
