/*
 * Processes the event raised when a range of fiscal document numbers has been voided. Once the
 * voiding is Efetivada, a background task walks each number from NumeroInicial to NumeroFinal. It
 * sends each number, by model, to a per-type routine. Each routine finds the document with that
 * company, series and number. If that document allows the Inutilizado state, it adds a history
 * entry and saves it. For model 65, the routine also releases linked fuel dispenses, cancels the
 * instalments, finalises the items and raises a follow-up domain event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.AuxiliaresEv;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Handlers
{
	[DoNotVirtualize]
    public class InutilizacaoHandler : IDomainEventHandler<InutilizouNumeracaoNumeracaoEvent>
    {
	    /// <summary>
	    /// Model 55 and model 65 documents are both Movimentacao records, read through this one
	    /// repository and told apart only by the PorTipo filter in each query.
	    /// </summary>
	    private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
	    private readonly IRepositoryBaseWrite<Movimentacao> _movimentacaoRepositoryBaseWrite;
	    private readonly IRepositoryWrite<ConhecimentoTransporteEletronico> _conhecimentoTransporteEletronicoRepositoryWrite;
	    private readonly IRepositoryRead<ConhecimentoTransporteEletronico> _conhecimentoTransporteEletronicoRepositoryRead;
	    /// <summary>
	    /// Dispense records are read and updated only by RemoverCupom, for fuel items on model 65
	    /// documents.
	    /// </summary>
	    private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
	    private readonly IEventPublisher _eventPublisher;
	    private readonly IRepositoryBaseWrite<RegistroAbastecimento> _registroAbastecimentoRepositoryWrite;

	    public InutilizacaoHandler(IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
		    IRepositoryWrite<ConhecimentoTransporteEletronico> conhecimentoTransporteEletronicoRepositoryWrite,
		    IRepositoryRead<ConhecimentoTransporteEletronico> conhecimentoTransporteEletronicoRepositoryRead,
		    IRepositoryBaseWrite<Movimentacao> movimentacaoRepositoryBaseWrite,
		    IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead, IEventPublisher eventPublisher,
		    IRepositoryBaseWrite<RegistroAbastecimento> registroAbastecimentoRepositoryWrite)
	    {
		    this._movimentacaoRepositoryRead = movimentacaoRepositoryRead;
		    this._conhecimentoTransporteEletronicoRepositoryWrite = conhecimentoTransporteEletronicoRepositoryWrite;
		    this._conhecimentoTransporteEletronicoRepositoryRead = conhecimentoTransporteEletronicoRepositoryRead;
		    this._movimentacaoRepositoryBaseWrite = movimentacaoRepositoryBaseWrite;
		    this._abastecimentoRepositoryRead = abastecimentoRepositoryRead;
		    this._eventPublisher = eventPublisher;
		    this._registroAbastecimentoRepositoryWrite = registroAbastecimentoRepositoryWrite;
	    }


	    /// <summary>
	    /// Returns at once: the work runs on a thread-pool task that nobody awaits, so the caller
	    /// never sees its result or its exceptions.
	    /// </summary>
	    public void Handle(InutilizouNumeracaoNumeracaoEvent domainEvent)
	    {
		    Task.Factory.StartNew(() =>
		    {
			    long contador;
			    try
			    {
				    var inutilizacao = domainEvent.Entity;

					// Any other state leaves the range untouched. Because the return exits the
					// task's lambda, nothing is logged either.
					if(inutilizacao.Situacao == SituacaoInutilizacao.Efetivada)
						contador = inutilizacao.NumeroInicial;
					else
						return;

					// The bounds are inclusive, so NumeroInicial 10 and NumeroFinal 12 process 10,
					// 11 and 12. If NumeroInicial is greater than NumeroFinal, the body never
					// runs.
					for(; contador <= inutilizacao.NumeroFinal; contador++)
					{
						switch(inutilizacao.Modelo)
						{
							case 55:
								RemoverNFe(inutilizacao, numeracao: contador);
								break;
							case 65:
								RemoverCupom(inutilizacao, contador);
								break;
							case 57:
								RemoverCTe(inutilizacao, numeracao: contador);
								break;
							default:
								// Model is the same for the whole range, so an unsupported model
								// throws on the first number and the catch below stops the loop
								// before any number is processed.
								throw new Exception(string.Format("Modelo {0} não suportado!", inutilizacao.Modelo));
						}
					}
				}
			    catch(Exception ex)
			    {
				    // The trace-source log factory is set just before the log is created. Only the
				    // exception message is written, and the numbers after the failing one are not
				    // processed.
				    LoggerFactory.SetCurrent(new TraceSourceLogFactory());
					LoggerFactory.CreateLog().LogError(ex.Message);
			    }
		    });
	    }

		/// <summary>
		/// The query is narrowed by company, then number, then series. A number with no matching
		/// document, or a document that cannot move to Inutilizado, is left as it is and the loop
		/// continues.
		/// </summary>
		private void RemoverCTe(Inutilizacao inutilizacao, long numeracao)
		{
			var specification = ConhecimentoTransporteEletronicoSpecification.PorNumero(EntityBaseEmpresaSpecification<ConhecimentoTransporteEletronico>.PorEmpresa(inutilizacao.EmpresaReferencia), numeracao).PorSerie(inutilizacao.Serie);
			var conhecimentoTransporteEletronico = this._conhecimentoTransporteEletronicoRepositoryRead.FindOne(specification);

			if (conhecimentoTransporteEletronico == null)
				return;

			if (!conhecimentoTransporteEletronico.SituacoesDisponiveis.Any(x => x is Inutilizado))
				return;

			// The history entry takes the voiding's justification and its own history user name,
			// with Inutilizado as the new state. AdicionarHistorico records it on the entity, and
			// the Update that follows saves it.
			HistoricoFactory historicoFactory = FluentFactory<HistoricoFactory>.Init().SetarObservacao(inutilizacao.Justificativa)
				.SetarNomeUsuario(inutilizacao.Historico.NomeUsuario)
				.SetarSituacaoMovimentacao(new Inutilizado());
			conhecimentoTransporteEletronico.AdicionarHistorico(historicoFactory.Criar());

			_conhecimentoTransporteEletronicoRepositoryWrite.Update(conhecimentoTransporteEletronico);
		}

        private void RemoverNFe(Inutilizacao inutilizacao, long numeracao)
        {
            // PorTipo keeps only NotaFiscalEletronica. A model 65 document with the same number
            // and series will not match here.
            var specification = MovimentacaoSpecification.PorNumero(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(inutilizacao.EmpresaReferencia), numeracao).PorSerie(inutilizacao.Serie).PorTipo<NotaFiscalEletronica>();
            var movimentacao = this._movimentacaoRepositoryRead.FindOne(specification);

            if (movimentacao == null)
                return;

            if (!movimentacao.SituacoesDisponiveis.Any(x => x is Inutilizado))
                return;

			HistoricoFactory historicoFactory = FluentFactory<HistoricoFactory>.Init().SetarObservacao(inutilizacao.Justificativa)
				.SetarNomeUsuario(inutilizacao.Historico.NomeUsuario)
                .SetarSituacaoMovimentacao(new Inutilizado());
			movimentacao.AdicionarHistorico(historicoFactory.Criar());

            this._movimentacaoRepositoryBaseWrite.Update(movimentacao);
        }

        /// <summary>
        /// Unlike the other two routines, this one does not stop when Inutilizado is unavailable.
        /// Only the history entry depends on that check, and the dispense, instalment and item
        /// steps run for every document that was found.
        /// </summary>
        private void RemoverCupom(Inutilizacao inutilizacao, long numeroDocumento)
        {
            var specification = MovimentacaoSpecification.PorNumero(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(inutilizacao.EmpresaReferencia), numeroDocumento).PorSerie(inutilizacao.Serie).PorTipo<NotaFiscalConsumidorEletronica>();
            var movimentacao = this._movimentacaoRepositoryRead.FindOne(specification);

            if (movimentacao == null)
                return;

            if (movimentacao.SituacoesDisponiveis.Any(x => x is Inutilizado))
            {
				HistoricoFactory historicoFactory = FluentFactory<HistoricoFactory>.Init().SetarObservacao(inutilizacao.Justificativa)
					.SetarNomeUsuario(inutilizacao.Historico.NomeUsuario)
	                .SetarSituacaoMovimentacao(new Inutilizado());
				movimentacao.AdicionarHistorico(historicoFactory.Criar());

	            this._movimentacaoRepositoryBaseWrite.Update(movimentacao);
            }

            // Each fuel item points to one dispense record; a missing record or one still Pendente
            // is skipped.
            foreach (var item in movimentacao.ItensBase.OfType<ItemDocumentoFiscalSaidaCombustivelNfce>())
            {
                // The dispense is looked up from All() by its id alone, with no company filter,
                // using the reference stored on the fuel item.
                ISpecification<RegistroAbastecimento> specificationAbastecimento = AbastecimentoSpecifications.PorIdAbastecimento(EntityBaseSpecification<RegistroAbastecimento>.All(), item.AbastecimentoReferencia);
                var abastecimento = this._abastecimentoRepositoryRead.FindOne(specificationAbastecimento);

                if (!HelperObject.IsNotNull(abastecimento))
                    continue;

                if (abastecimento.RegistroC2.StatusDoAbastecimento == MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types.StatusDoAbastecimento.Pendente)
                    continue;

                // A dispense already on a fiscal receipt ends the whole method, so later items,
                // instalment cancelling, item finalising and the event are all skipped for this
                // invoice.
                if (abastecimento.RegistroC2.StatusDoAbastecimento == MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types.StatusDoAbastecimento.EmitidoCupomFiscal || abastecimento.RegistroC2.StatusDoAbastecimento == MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types.StatusDoAbastecimento.EmitidoCupomFiscalCancelado || abastecimento.RegistroC2.StatusDoAbastecimento == MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types.StatusDoAbastecimento.EmitidoCupomFiscalManualmente || abastecimento.RegistroC2.StatusDoAbastecimento == MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types.StatusDoAbastecimento.EmitidoCupomFiscalAutomatico)
                    return;

                // The cancellation is recorded under the invoice's own history user name, not the
                // voiding's, and the updated record returned by RegistrarCancelamentoNotaFiscal is
                // what gets saved.
                this._registroAbastecimentoRepositoryWrite.Update(abastecimento.RegistrarCancelamentoNotaFiscal(movimentacao.Historico.NomeUsuario));

                // A request with a one-element list holding this dispense and the company
                // reference as a string is published for each released fuel item.
                this._eventPublisher.Publish(new AdicionarAbastecimentosRequest(new List<IAbastecimento>() { abastecimento.Abastecimento }, movimentacao.EmpresaReferencia.ToString()));
            }

            try
            {
                // The invoice is wrapped in a one-element array so its payment and receipt forms
                // can be filled in. FirstOrDefault then takes that same invoice back out.
                var movimentacaoComFormasPagamentoRecebimento = _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(new[] { movimentacao }).FirstOrDefault();
                var pagamentoRecebimentoCaixa = movimentacaoComFormasPagamentoRecebimento.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento;
                // The instalments are cancelled under the voiding's user name, with null passed as
                // the second argument.
                pagamentoRecebimentoCaixa.CancelarParcelas(inutilizacao.Historico.NomeUsuario, null);

                // Each product item is finalised through Efetivar. Fuel items are included only if
                // they also implement IItemDocumentoFiscalProduto.
                foreach (var item in movimentacaoComFormasPagamentoRecebimento.Itens.OfType<IItemDocumentoFiscalProduto>())
                {
                    item.Efetivar();
                }
                // The event is raised only after the instalments and items are handled. Any
                // exception in this block is caught and ignored, so Handle goes on to the next
                // number.
                DomainEvent.Raise(new InutilizouDocumentoFiscalEletronicoEvent((IMovimentacaoEfetivacao)movimentacaoComFormasPagamentoRecebimento));
            }
            catch (Exception)
            {
            }
        }
    }
}
