/*
 * Saves kits while keeping, for each kit that has a CodigoInterno, an Identificador record that
 * points from that code to the kit. Add and Update first settle the code, then save the kit, then
 * replace the kit's identifiers. The code comes from the entity, then from the stored kit, or is
 * generated only when EnviarParaBalanca is set. Generated codes come from an atomically
 * incremented counter and skip any value an existing identifier already uses.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using System.Globalization;
using System.Linq;
using System;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class KitRepositoryWrite : RepositoryWrite<Kit>, IKitRepositoryWrite
    {
        /// <summary>
        /// Upper bound on counter values tried before code generation gives up.
        /// </summary>
        private const int TentativasCodigoInterno = 100;

        public override void Add(Kit entity)
        {
            var collectionIdentificador = GetCollection<Identificador>();

            // A new kit has no stored version, so null skips the reuse step.
            PreencherCodigoInterno(entity, null, collectionIdentificador);

            base.Add(entity);

            // The identifier is written only after the kit itself has been saved.
            SalvarIdentificador(entity, collectionIdentificador);
        }

        public override Action AddWithDeleteAction(Kit entity)
        {
            Add(entity);

            return () =>
            {
                Delete(entity);
                // Undoing an add also removes the identifiers Add created for the kit.
                GetCollection<Identificador>().DeleteMany(Builders<Identificador>.Filter.Where(x => x.KitReferencia.Equals(entity.Id)));
            };
        }

        public override void Update(Kit entity)
        {
            var collectionIdentificador = GetCollection<Identificador>();
            // Loads the stored kit so an update that arrives without a code keeps the existing
            // one.
            Kit kitBaseDados = Collection.Find(x => x.Id.Equals(entity.Id)).FirstOrDefault();

            PreencherCodigoInterno(entity, kitBaseDados, collectionIdentificador);

            base.Update(entity);

            SalvarIdentificador(entity, collectionIdentificador);
        }

        private void PreencherCodigoInterno(Kit entity, Kit kitBaseDados, IMongoCollection<Identificador> collectionIdentificador)
        {
            if (!string.IsNullOrWhiteSpace(entity.CodigoInterno))
            {
                return;
            }
            // A stored code takes precedence over generating a new one.
            if (!string.IsNullOrWhiteSpace(kitBaseDados?.CodigoInterno))
            {
                entity.SetarCodigoInterno(kitBaseDados.CodigoInterno);
                return;
            }
            // Kits without a code and without EnviarParaBalanca keep an empty code and get no
            // identifier.
            if (!entity.EnviarParaBalanca)
            {
                return;
            }

            entity.SetarCodigoInterno(CriarCodigoInterno(collectionIdentificador));
        }

        private void SalvarIdentificador(Kit entity, IMongoCollection<Identificador> collectionIdentificador)
        {
            // Deleting first means a changed or cleared code leaves no stale identifier for this
            // kit.
            collectionIdentificador.DeleteMany(Builders<Identificador>.Filter.Where(x => x.KitReferencia.Equals(entity.Id)));

            if (string.IsNullOrWhiteSpace(entity.CodigoInterno))
            {
                return;
            }

            collectionIdentificador.InsertOne(Identificador.DeKit(entity.CodigoInterno, entity.Id));
        }

        private string CriarCodigoInterno(IMongoCollection<Identificador> collectionIdentificador)
        {
            string codigo = null;
            // The counter advances on every try, so with counter 7 and code "8" taken, tries yield
            // 8 (taken) and then 9.
            for (int i = 0; i < TentativasCodigoInterno && codigo == null; i++)
            {
                var codigoCandidato = ProximoContador().ToString(CultureInfo.InvariantCulture);
                bool existeOutroIdentificador = collectionIdentificador
                    .Find(Builders<Identificador>.Filter.Eq(x => x.Codigo, codigoCandidato))
                    .Project(x => x.Id)
                    .Any();

                if (!existeOutroIdentificador)
                {
                    codigo = codigoCandidato;
                }
            }

            // Throws when all tries hit taken codes, asking the user to enter the code manually.
            AssertionConcern.AssertArgumentNotNull(codigo, "Não foi possível gerar um código disponível para o kit. Informe o código manualmente.");
            return codigo;
        }

        private long ProximoContador()
        {
            var sequenciaCollection = GetCollection<Sequencia, string>();
            // The upsert creates the counter document on first use, and ReturnDocument.After
            // returns the incremented value, so the first call returns 1.
            var proxima = sequenciaCollection.FindOneAndUpdate(
                x => x.Id.Equals(typeof(ProdutoServico).Name),
                Builders<Sequencia>.Update.Inc(x => x.Contador, 1L),
                new FindOneAndUpdateOptions<Sequencia, Sequencia>
                {
                    IsUpsert = true,
                    ReturnDocument = ReturnDocument.After
                });

            return proxima.Contador;
        }
    }
}
