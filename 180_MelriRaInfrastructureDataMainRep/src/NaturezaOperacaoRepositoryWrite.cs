/*
 * New NaturezaOperacaoBase records get sequential codes from a Sequencia counter document whose Id
 * is the NaturezaOperacao type name. The constructor seeds the counter once, and Add consumes it.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Driver;
using IMongoAlias = MongoDB.Driver.IMongoCollection<MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao.NaturezaOperacaoBase>;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Infrastructure.Data.Core;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class NaturezaOperacaoRepositoryWrite : RepositoryBaseWrite<NaturezaOperacaoBase>,
                                                   INaturezaOperacaoRepositoryWrite
    {
        public NaturezaOperacaoRepositoryWrite()
        {
            IniciarSequencia();
        }

        private void IniciarSequencia()
        {
            // An existing counter is left untouched, so creating the repository again does not
            // reset numbering.
            if (HelperObject.IsNotNull(GetCollection<Sequencia, string>().Find(x => x.Id.Equals(typeof(NaturezaOperacao).Name)).FirstOrDefault()))
            {
                return;
            }
            // The seed is the highest Codigo in NaturezasOperacao.Dados, so stored codes continue
            // after the built-in ones. For example, a highest built-in code of 50 gives 51 on the
            // first Add. Last throws if Dados is empty.
            GetCollection<Sequencia, string>().FindOneAndUpdate(x => x.Id.Equals(typeof(NaturezaOperacao).Name), Builders<Sequencia>.Update.Set(x => x.Contador, NaturezasOperacao.Dados.OrderBy(x => x.Codigo).Last().Codigo),
              new FindOneAndUpdateOptions<Sequencia>() { IsUpsert = true });
        }

        public override void Add(NaturezaOperacaoBase entity)
        {
            // A null entity is ignored without consuming a number.
            if(HelperObject.IsNull(entity))
            {
                return;
            }
            // The increment and read are one atomic call, and ReturnDocument.After yields the new
            // value. Because of the upsert, a missing counter starts at 1.
            Sequencia sequencia = GetCollection<Sequencia, string>().FindOneAndUpdate(x => x.Id.Equals(typeof(NaturezaOperacao).Name), Builders<Sequencia>.Update.Inc(x => x.Contador,1),
              new FindOneAndUpdateOptions<Sequencia>() { IsUpsert = true, ReturnDocument = ReturnDocument.After });

            entity.SetarCodigo(sequencia.Contador);
            base.Add(entity);
        }
    }
}
