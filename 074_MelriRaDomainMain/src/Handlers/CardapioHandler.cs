/*
 * Gives new MongoDB ObjectIds to Cardapio items whose Id is default or empty, for the
 * delivery-online Cardapios of the Emitente in a PersistiuEmitenteDomainEvent. The read repository
 * supplies the Cardapios, which are filtered to those needing ids, and each repaired Cardapio is
 * saved through the write repository.
 */
using System;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using BitwiseAttribute = MelriRa.Infrastructure.Crosscutting.Attribute.DoNotVirtualizeAttribute;

namespace MelriRa.Domain.Main.Handlers
{
    [BitwiseAttribute]
    public class CardapioHandler : IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly ICardapioRepositoryRead _cardapioRepositoryRead;
        private readonly IRepositoryWrite<Cardapio> _cardapioRepositoryWrite;

        public CardapioHandler(ICardapioRepositoryRead cardapioRepositoryRead, IRepositoryWrite<Cardapio> cardapioRepositoryWrite)
        {
            _cardapioRepositoryRead = cardapioRepositoryRead;
            _cardapioRepositoryWrite = cardapioRepositoryWrite;
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // The try wraps the whole loop, so an exception on one Cardapio silently skips all the
            // ones after it.
            try
            {
                // The Where keeps only Cardapios with at least one item lacking an id, so complete
                // ones are never updated.
                var cardapios = _cardapioRepositoryRead.ObterCardapiosDeliveryOnline(domainEvent.Emitente.Id.ToString(), null)
                                                       .Where(x => x.ItensCardapio.Any(y => HelperObjectId.IsDefaultOrEmpty(y.Id)));

                foreach (var cardapio in cardapios)
                {
                    // Items that already have an id keep it; each missing one gets a fresh
                    // ObjectId as its string form.
                    foreach (var itemCardapio in cardapio.ItensCardapio.Where(x => HelperObjectId.IsDefaultOrEmpty(x.Id)))
                    {
                        itemCardapio.ComId(MongoDB.Bson.ObjectId.GenerateNewId().ToString());
                    }

                    // Update runs once per Cardapio after all its items are filled, so three
                    // missing ids mean one write, not three.
                    _cardapioRepositoryWrite.Update(cardapio);
                }
            }catch (Exception)
            {
            }
        }
    }
}
