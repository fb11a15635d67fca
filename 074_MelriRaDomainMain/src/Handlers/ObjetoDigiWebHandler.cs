/*
 * Keeps a DigiWeb synchronization record in step with persisted entities. Each
 * PersistiuObjetoEvent starts a background thread that looks up the ObjetoDigiWeb for the entity's
 * Id. A missing record is created through ObjetoSincronizacao, and an existing one is marked not
 * synchronized and updated. Handle returns once the thread starts, so the caller neither waits for
 * nor sees the outcome.
 */
using System;
using System.Threading;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
	[DoNotVirtualize]
	public class ObjetoDigiWebHandler : IDomainEventHandler<PersistiuObjetoEvent>
	{
		private readonly IRepositoryRead<MelriRa.Domain.Main.Aggregates.DigiWebAgg.ObjetoDigiWeb> _objetoDigiWebRepositoryRead;
		private readonly IRepositoryBaseWrite<MelriRa.Domain.Main.Aggregates.DigiWebAgg.ObjetoDigiWeb> _objetoDigiWebRepositoryWrite;

		public ObjetoDigiWebHandler( IRepositoryRead<MelriRa.Domain.Main.Aggregates.DigiWebAgg.ObjetoDigiWeb> repositoryRead,
										IRepositoryBaseWrite<MelriRa.Domain.Main.Aggregates.DigiWebAgg.ObjetoDigiWeb> repositoryWrite )
		{
			_objetoDigiWebRepositoryRead = repositoryRead;
			_objetoDigiWebRepositoryWrite = repositoryWrite;
		}

		public void Handle( PersistiuObjetoEvent domainEvent )
		{
			new Thread( delegate ()
			{
				try
				{
					MelriRa.Domain.Main.Aggregates.DigiWebAgg.ObjetoDigiWeb objetoDigiWeb = _objetoDigiWebRepositoryRead.FindOne(
						ObjetoDigiWebSpecifications.PorObjeto( EntityBaseSpecification<MelriRa.Domain.Main.Aggregates.DigiWebAgg.ObjetoDigiWeb>.All(),
						domainEvent.Entity.Id ) );

					if( HelperObject.IsNull( objetoDigiWeb ) )
						_objetoDigiWebRepositoryWrite.Add( ObjetoSincronizacao( domainEvent.Entity ) );
					else
						_objetoDigiWebRepositoryWrite.Update( objetoDigiWeb.SetarNaoSincronizado() );
				}
				catch( Exception )
				{}
			} ).Start();
		}

		/// <summary>
		/// Builds the new record carrying only the entity's ObjectId; the cast throws
		/// InvalidCastException for an entity that is not IEntity&lt;ObjectId&gt;.
		/// </summary>
		private static ObjetoSincronizacao ObjetoSincronizacao( object entidade )
		{
			return FluentFactory<MelriRa.Domain.Main.Aggregates.DigiWebAgg.ObjetoSincronizacaoFactory>
					.Init()
					.SetarObjetoId( ((MelriRa.Infrastructure.Data.Core.Interfaces.IEntity<MongoDB.Bson.ObjectId>)entidade).Id )
					.Criar();
		}
	}
}
