/*
 * Seeds default movement sequences for an emitter each time the emitter is persisted. The default
 * set is built from the emitter id as a string. Each sequence is added only when the repository
 * has none of that type for the company, so repeated events do not create duplicates.
 */
namespace MelriRa.Domain.Main.Handlers
{
    using Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
    using Core.Events;
    using Events.CadastrosEv;
    using Infrastructure.Crosscutting.Attribute;
    using Infrastructure.Crosscutting.Helper;

    [DoNotVirtualize]
    public class SequenciaMovimentacaoHandler : IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite;
        private readonly ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead;

        public SequenciaMovimentacaoHandler(ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead)
        {
            this.sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            this.sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            var emitenteId = domainEvent.Emitente.Id;

            foreach (var sequenciaMovimentacao in SequenciasMovimentacaoPadrao.Obter(emitenteId.ToString()))
            {
                // Existence is checked per sequence type and emitter id. A non-null result means
                // that type is already set up for this company, so it is skipped rather than added
                // again.
                if (!HelperObject.IsNull(sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa(sequenciaMovimentacao.Tipo,
                        domainEvent.Emitente.Id)))
                {
                    continue;
                }

                sequenciaMovimentacaoRepositoryWrite.Add(sequenciaMovimentacao);
            }
        }
    }
}
