/*
 * Reacts to two domain events by seeding fiscal operation records. Adding a Matriz stores the
 * initial set returned by OperacaoFiscalCadastroInicial.Obter(). Persisting an emitente makes sure
 * an operation for CFOP 5667 exists. Lookups go through the read repository and inserts through
 * the write repository, both supplied by the constructor.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class OperacaoFiscalHandler : Core.Events.IDomainEventHandler<Core.Events.DepoisAdicionarEntityEvent<Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes.Matriz>>,
        Core.Events.IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly IRepositoryWrite<OperacaoFiscal> _operacaoFiscalRepositoryWrite;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;

        public OperacaoFiscalHandler(IRepositoryWrite<OperacaoFiscal> operacaoFiscalRepositoryWrite, IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead)
        {
            _operacaoFiscalRepositoryWrite = operacaoFiscalRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
        }

        public void Handle(Core.Events.DepoisAdicionarEntityEvent<Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes.Matriz> domainEvent)
        {
            try
            {
                // Any exception from building or adding the initial set is caught and discarded,
                // so this handler never rethrows.
                _operacaoFiscalRepositoryWrite.Add(OperacaoFiscalCadastroInicial.Obter());
            }
            catch
            {
            }
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // Repeated events add no duplicate here, because AddOperacaoFiscalCfop adds a record
            // only when none exists for the code.
            AddOperacaoFiscalCfop(5667);
        }

        private void AddOperacaoFiscalCfop(int codigoCfop)
        {
            // A null result means no operation uses this CFOP yet; otherwise the method returns
            // without any change.
            if (_operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(codigoCfop)) == null)
            {
                var operacaoFiscal = FluentFactory<OperacaoFiscalFactory>
                     .Init()
                     .SetarCodigoCFOP(codigoCfop)
                     .SetarMovimentaEstoque(true)
                     .SetarMovimentaFinanceiro(true)
                     .SetarCompoeTotalNota(true)
                     .SetarGeraCreditoPisCofins(true)
                     .SetarGeraComissao(false)
                     .Criar();

                _operacaoFiscalRepositoryWrite.Add(operacaoFiscal);
            }
        }
    }
}
