/*
 * Saves price documents with their item documents, which are kept in a separate ItemPreco
 * collection. Add inserts the price and then its items. AddWithDeleteAction does the same and
 * returns an undo delegate. Update reads the stored price, writes the new one, runs each item
 * through AdicionarItemPreco for both sale and cost, and then passes the old state to the entity.
 * The flag that Update reads is set beforehand through SetarAtualizandoPrecoVendaFiliais.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using System.Linq;
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class PrecoRepositoryPafWrite : RepositoryPafBaseWrite<Preco>, IPrecoRepositoryPafWrite
    {
        public override void Add(Preco entity)
        {
            base.Add(entity);

            // An empty item list skips InsertMany, but the price itself is still inserted.
            if (entity.Itens.Any())
                GetCollection<ItemPreco>().InsertMany(entity.Itens);
        }

        public override System.Action AddWithDeleteAction(Preco entity)
        {
            // A null entity gets this no-op delegate, so callers can always invoke the result.
            System.Action action = () => { };

            if (HelperObject.IsNull(entity))
                return action;

            try
            {
                base.Add(entity);

                if (entity.Itens.Any())
                    GetCollection<ItemPreco>().InsertMany(entity.Itens);
            }
            finally
            {
                // The undo first deletes the items whose PrecoReferencia matches the price Id,
                // then deletes the price.
                action = () =>
                {
                    GetCollection<ItemPreco>()
                        .DeleteMany(Builders<ItemPreco>.Filter.Where(a => a.PrecoReferencia == entity.Id));
                    Delete(entity);
                };
            }
            return action;
        }

        public bool AtualizandoPrecoVendaFiliais { get; set; } = false;

        public void SetarAtualizandoPrecoVendaFiliais(bool atualizandoPrecoVendaFiliais)
        {
            AtualizandoPrecoVendaFiliais = atualizandoPrecoVendaFiliais;
        }

        public override void Update(Preco entity)
        {
            // This read comes before base.Update, so preco holds the state stored before this
            // write, or null if no document matches.
            var preco = Collection.Find(x => x.Id == entity.Id).FirstOrDefault();

            base.Update(entity);
            foreach (var item in entity.Itens)
            {
                AdicionarItemPreco<ItemPrecoVenda>(item);
                AdicionarItemPreco<ItemPrecoCusto>(item);
            }


            // The flag is negated, so false is passed while filial sale prices are being updated.
            entity.AtualizouPreco(preco, !AtualizandoPrecoVendaFiliais);
        }
    }


}
