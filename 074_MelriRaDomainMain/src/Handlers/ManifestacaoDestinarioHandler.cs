/*
 * Keeps recipient manifestations in step with fiscal documents by appending a history entry to the
 * manifestation matched by access key. Posting a document and the already-registered purchase
 * invoice event both go through the private NotaFiscalCompra overload, which records an XML
 * import. Cancellation records a cancelled purchase. The CTRC event writes to the CTe
 * manifestation set instead. Each path returns quietly when the document is null, has no key, or
 * matches nothing. Exceptions inside each try block are swallowed so that raising the event never
 * fails because of this handler.
 */
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Core.Events;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte;
using MelriRa.Infrastructure.Crosscutting.Utils;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario;
using XmlImportadoCte = MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte.XmlImportado;

namespace MelriRa.Domain.Main.Handlers
{
	[DoNotVirtualize]
	public class ManifestacaoDestinarioHandler : 
		IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
		IDomainEventHandler<CancelouDocumentoFiscalEvent>,
		IDomainEventHandler<NotaFiscalCompraJaCadastradaEvent>,
		IDomainEventHandler<MovimentacaoCtrcJaCadastradaEvent>
	{
		readonly IRepositoryRead<ManifestacaoDestinatario> _manifestacaoDestinatarioRepositoryRead;
		readonly IRepositoryRead<ManifestacaoDestinatarioCte> _manifestacaoDestinatarioCteRepositoryRead;
		/// <summary>
		/// The plain-manifestation writer is a specialised interface: the cancel path calls
		/// UpdateAsync on it directly, while the import path casts it to IRepositoryBaseWrite
		/// first.
		/// </summary>
		readonly IManifestacaoDestinatarioRepositoryWrite _manifestacaoDestinatarioRepositoryWrite;
		readonly IRepositoryWrite<ManifestacaoDestinatarioCte> _manifestacaoDestinatarioCteRepositoryWrite;

		public ManifestacaoDestinarioHandler(
			IRepositoryRead<ManifestacaoDestinatario> manifestacaoDestinatarioRepositoryRead, 
			IManifestacaoDestinatarioRepositoryWrite manifestacaoDestinatarioRepositoryWrite,
			IRepositoryRead<ManifestacaoDestinatarioCte> manifestacaoDestinatarioCteRepositoryRead, 
			IRepositoryWrite<ManifestacaoDestinatarioCte> manifestacaoDestinatarioCteRepositoryWrite)
		{
			this._manifestacaoDestinatarioRepositoryRead = manifestacaoDestinatarioRepositoryRead;
			this._manifestacaoDestinatarioRepositoryWrite = manifestacaoDestinatarioRepositoryWrite;
			this._manifestacaoDestinatarioCteRepositoryRead = manifestacaoDestinatarioCteRepositoryRead;
			this._manifestacaoDestinatarioCteRepositoryWrite = manifestacaoDestinatarioCteRepositoryWrite;
		}

		public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
		{
			// The as cast yields null for any fiscal document that is not a purchase invoice, and
			// the private overload's null check then skips it.
			this.Handle(domainEvent.NotaFiscal as NotaFiscalCompra);
		}

		public void Handle(CancelouDocumentoFiscalEvent domainEvent)
		{
			try
			{
				var nota = domainEvent.Entity as NotaFiscalCompra;

				// A note with no access key cannot be matched to a manifestation. The as cast
				// above also turns other entity types into null, so both cases stop here.
				if (nota.IsNull() || string.IsNullOrEmpty(nota.ChaveAcesso)) return;

				var manifestacao = this._manifestacaoDestinatarioRepositoryRead.FindOne(ManifestacaoDestinatarioSpecification.PorChaveAcesso(nota.ChaveAcesso));

				if (!manifestacao.IsNull())
				{
					// The entry records the invoice's user and the current time but keeps the
					// manifestation's current situation. For example, note 123 series 1 gives
					// "Nota fiscal de compra nº 123 série 1 cancelada".
					manifestacao.AdicionarHistoricoSemAlterarSituacao(new CompraCancelada(), nota.Historico.NomeUsuario, DateTime.Now, String.Format("Nota fiscal de compra nº {0} série {1} cancelada", nota.Numero, nota.Serie));

					this._manifestacaoDestinatarioRepositoryWrite.UpdateAsync(manifestacao);
				}
			}
			catch (Exception exception)
			{
				// não pode lançar exceção em caso de erro
			}
		}

		public void Handle(NotaFiscalCompraJaCadastradaEvent domainEvent)
		{
			this.Handle(domainEvent.Entity);
		}

		/// <summary>
		/// Shared by the posting and already-registered events, so both add the same XmlImportado
		/// entry each time they fire. No duplicate check is made here.
		/// </summary>
		private void Handle(NotaFiscalCompra notaFiscal)
		{
			try
			{
				if (notaFiscal.IsNull() || string.IsNullOrEmpty(notaFiscal.ChaveAcesso)) return;

				var manifestacao = this._manifestacaoDestinatarioRepositoryRead.FindOne(ManifestacaoDestinatarioSpecification.PorChaveAcesso(notaFiscal.ChaveAcesso));

				if (manifestacao.IsNull()) return;

				manifestacao.AdicionarHistoricoSemAlterarSituacao(
					new XmlImportado(), 
					notaFiscal.Historico.NomeUsuario, 
					DateTime.Now, 
					String.Format("Importado para a nota fiscal de compra nº {0} série {1}", notaFiscal.Numero, notaFiscal.Serie));

				((IRepositoryBaseWrite<ManifestacaoDestinatario>)this._manifestacaoDestinatarioRepositoryWrite).UpdateAsync(manifestacao);
			}
			catch (Exception exception)
			{
				// não pode lançar exceção em caso de erro
			}
		}

		public void Handle(MovimentacaoCtrcJaCadastradaEvent domainEvent)
		{
			this.Handle(domainEvent.Entity);
		}

		private void Handle(MovimentacaoCtrc movimentacaoCtrc)
		{
			try
			{
				if (movimentacaoCtrc.IsNull() || string.IsNullOrEmpty(movimentacaoCtrc.ChaveCTe)) return;

				var manifestacao = this._manifestacaoDestinatarioCteRepositoryRead.FindOne(ManifestacaoDestinatarioCteSpecification.PorChaveAcesso(movimentacaoCtrc.ChaveCTe));

				if (manifestacao.IsNull()) return;

				// This handler adds an import entry only when the CTe manifestation has none, so
				// raising the event again for the same key leaves it unchanged.
				if (!manifestacao.Historicos.Any(x => x.Situacao.Is<XmlImportadoCte>()))
				{
					// Unlike the purchase-invoice path, this uses AdicionarHistorico, passes an
					// empty user name, and dates the entry with the CTRC's issue date rather than
					// the current time.
					manifestacao.AdicionarHistorico(
							new XmlImportadoCte(),
							string.Empty,
							movimentacaoCtrc.DataEmissao,
							String.Format("Importado para o CTRC nº {0} série {1}", movimentacaoCtrc.Numero, movimentacaoCtrc.Serie));

					this._manifestacaoDestinatarioCteRepositoryWrite.UpdateAsync(manifestacao);
				}
			}
			catch (Exception exception)
			{
				// não pode lançar exceção em caso de erro
			}
		}
	}
}
