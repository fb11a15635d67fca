/*
 * After a Matriz is added, this handler creates a default federal taxation made of an IPI part and
 * a PIS/COFINS part. Each part is built by its own fluent factory with fixed codes and
 * descriptions. Nothing is looked up first, so every added Matriz yields a new set of three
 * records.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class TributacaoFederalHandler : IDomainEventHandler<DepoisAdicionarEntityEvent<Matriz>>
    {
        /// <summary>
        /// There is one write repository per stored type and no read repository, because the
        /// handler never checks for existing records.
        /// </summary>
        private readonly IRepositoryWrite<TributacaoFederal> _tributacaoFederalRepositoryWrite;
        private readonly IRepositoryWrite<TributacaoIPI> _tributacaoIpiRepositoryWrite;
        private readonly IRepositoryWrite<TributacaoPISCOFINS> _tributacaoPisCofinsRepositoryWrite;

        public TributacaoFederalHandler(IRepositoryWrite<TributacaoFederal> tributacaoFederalRepositoryWrite, IRepositoryWrite<TributacaoIPI> tributacaoIpiRepositoryWrite, IRepositoryWrite<TributacaoPISCOFINS> tributacaoPisCofinsRepositoryWrite)
        {
            _tributacaoFederalRepositoryWrite = tributacaoFederalRepositoryWrite;
            _tributacaoIpiRepositoryWrite = tributacaoIpiRepositoryWrite;
            _tributacaoPisCofinsRepositoryWrite = tributacaoPisCofinsRepositoryWrite;
        }

        /// <summary>
        /// The event's entity is never read; only the arrival of the event triggers the seeding.
        /// </summary>
        public void Handle(DepoisAdicionarEntityEvent<Matriz> domainEvent)
        {
            TributacaoFederal tributacaoFederal = FluentFactory<TributacaoFederalFactory>.Init()
                .SetarDescricao("Tributação Federal Padrão")
                .SetarTributacaoIPI(FluentFactory<TributacaoIPIFactory>.Init()
                     .SetarDescricao("IPI Não Tributado")
                     .SetarCodigoCSTIPIEntrada(3)
                     .SetarCodigoEnquadramentoIPIEntrada(999)
                     .SetarCodigoCSTIPISaida(53)
                     .SetarCodigoEnquadramentoIPISaida(999)
                     .Criar())
                .SetarTributacaoPISCOFINS(FluentFactory<TributacaoPISCOFINSFactory>.Init()
                     .SetarDescricao("PIS COFINS Isenção")
                     .SetarCodigoCSTPISEntrada(71)
                     .SetarCodigoCSTCOFINSEntrada(71)
                     .SetarCodigoCSTPISSaida(7)
                     .SetarCodigoNaturezaReceitaPISSaida(101)
                     .SetarCodigoCSTCOFINSSaida(7)
                     .SetarCodigoNaturezaReceitaCOFINSSaida(101)
                     .SetarAbaterValorDoTotalLiquidoPISSaida(false)
                     .SetarAbaterValorDoTotalLiquidoCOFINSSaida(false)
                     .SetarAbaterIcmsBaseCalculoPisCofinsPISSaida(false)
                     .SetarAbaterIcmsBaseCalculoPisCofinsCOFINSSaida(false)
                     .Criar())
                .Criar();

            // The IPI and PIS/COFINS parts are added through their own repositories before the
            // TributacaoFederal that holds them, so each child has been handed to its repository
            // before the parent referencing it is added.
            _tributacaoIpiRepositoryWrite.Add(tributacaoFederal.TributacaoIpi);
            _tributacaoPisCofinsRepositoryWrite.Add(tributacaoFederal.TributacaoPisCofins);
            _tributacaoFederalRepositoryWrite.Add(tributacaoFederal);
        }
    }
}
