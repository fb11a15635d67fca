/*
 * Responds to an emitter-persisted event by finding every Localizacao that has no search
 * information, rebuilding that information on each, and passing the whole batch to the write
 * repository in one update call. The event's contents play no part in which locations are picked.
 * Any exception is logged rather than rethrown, so the caller raising the event never sees a
 * failure from this handler.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Domain.Core.Events;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Handlers
{
	[DoNotVirtualize]
	public class LocalizacaoHandler: IDomainEventHandler<PersistiuEmitenteDomainEvent>
	{
		readonly IRepositoryBaseWrite<Localizacao> _localizacaoRepositoryWrite;
		readonly IRepositoryRead<Localizacao> _localizacaoRepositoryRead;

		public LocalizacaoHandler(IRepositoryBaseWrite<Localizacao> localizacaoRepositoryWrite, IRepositoryRead<Localizacao> localizacaRepositoryRead)
		{
			this._localizacaoRepositoryWrite = localizacaoRepositoryWrite;
			this._localizacaoRepositoryRead = localizacaRepositoryRead;
		}
		public void Handle(PersistiuEmitenteDomainEvent domainEvent)
		{
			try
			{
				// The filter picks only locations whose search collection is empty, so locations
				// that already have entries are left alone and repeated events do no extra
				// rebuilding.
				var localizacoes = this._localizacaoRepositoryRead.Find (new DirectSpecification<Localizacao> (x => !x.InformacoesPesquisa.Any ()));
				foreach (var local in localizacoes) {
					local.RecriarInformacaoPesquisa ();
				}
				this._localizacaoRepositoryWrite.UpdateAsync (localizacoes);
			}
			catch(Exception error)
			{
				var log = LoggerFactory.CreateLog();
				// Logging uses a logger created on the spot, so no logging state is kept in the
				// handler between calls.
				log.LogError ("Ocorreu um erro ao recriar as informações de pesquisa das Localizações.", error);
			}
		}
	}
}
