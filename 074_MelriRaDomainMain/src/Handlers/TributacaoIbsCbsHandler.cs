/*
 * Reacts to an emitter being persisted by giving the state of its main address a default IBS/CBS
 * taxation record when that state has no active one. Handle first checks for an active record by
 * state. It then resolves the fiscal operation from OperacaoFiscalCadastroInicial.Obter5102,
 * storing it when no operation with its CFOP is found. Last, it builds and adds the taxation
 * record, whose non-contributor percentage refers to that operation's Id.
 */
namespace MelriRa.Domain.Main.Handlers
{
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Core.Events;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
    using MelriRa.Domain.Main.Events.CadastrosEv;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;

    [DoNotVirtualize]
    public class TributacaoIbsCbsHandler : IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        /// <summary>
        /// Each aggregate gets separate read and write repositories: lookups use the read side and
        /// persistence uses the write side.
        /// </summary>
        private readonly IRepositoryWrite<TributacaoIbsCbs> _tributacaoIbsCbsRepositoryWrite;
        private readonly IRepositoryRead<TributacaoIbsCbs> _tributacaoIbsCbsRepositoryRead;
        private readonly IRepositoryWrite<OperacaoFiscal> _operacaoFiscalRepositoryWrite;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;

        public TributacaoIbsCbsHandler(
            IRepositoryWrite<TributacaoIbsCbs> tributacaoIbsCbsRepositoryWrite,
            IRepositoryRead<TributacaoIbsCbs> tributacaoIbsCbsRepositoryRead,
            IRepositoryWrite<OperacaoFiscal> operacaoFiscalRepositoryWrite,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead)
        {
            this._tributacaoIbsCbsRepositoryWrite = tributacaoIbsCbsRepositoryWrite;
            this._tributacaoIbsCbsRepositoryRead = tributacaoIbsCbsRepositoryRead;
            this._operacaoFiscalRepositoryWrite = operacaoFiscalRepositoryWrite;
            this._operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // The state filter is combined with the active-entity specification, so an inactive
            // record for the state does not stop a new one from being created, while any active
            // one ends the handler.
            if (this._tributacaoIbsCbsRepositoryRead.FindOne(TributacaoReformaTributariaSpecifications.PorUf(EntitySpecification<TributacaoIbsCbs>.Ativo(), domainEvent.Emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf)) != null)
                return;

            // The fiscal operation is resolved before the taxation record is built because the
            // record stores that operation's Id.
            this.CriarTributacaoIbsCbsComNaoIncidencia(domainEvent.Emitente, this.BuscarOperacaoFiscalSeNaoExistirCria(OperacaoFiscalCadastroInicial.Obter5102()));
        }

        /// <summary>
        /// Builds one state entry whose only percentage is for non-contributors. Its situation code
        /// comes from the emitter's initial reform setting and its classification is fixed. The
        /// description uses the state abbreviation, while the state itself is set by its IBGE code.
        /// </summary>
        private void CriarTributacaoIbsCbsComNaoIncidencia(Emitente emitente, OperacaoFiscal operacaoFiscal)
        {
            var tributacaoIbsCbs = FluentFactory<TributacaoIbsCbsFactory>.Init()
                .SetarDescricao($"Isenção - {emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla}")
                .AdicionarUfTributacao(FluentFactory<UFTributacaoReformaTributariaFactory>.Init()
                    .SetarUf(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)                    
                    .SetarPercentualParaNaoContribuinte(FluentFactory<PercentualReformaTributariaFactory>.Init()
                        .SetarCodigoSituacaoTributaria(emitente.ObterSituacaoTributariaReformaTributariaCadastroInicial().Codigo)
                        .SetarClassificaoTributaria(new ClassificacoesTributariasIbsCbs.ClassificacaoTributariaIbsCbs(410001, "Fornecimento de bonificações quando constem do respectivo documento fiscal e que não dependam de evento posterior, observado o art. 5º da Lei Complementar nº 214, de 2025", false, false, false, false, false, false, false, false))
                        .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                        .Criar())
                    .Criar())
                .Criar();

            this._tributacaoIbsCbsRepositoryWrite.Add(tributacaoIbsCbs);
        }

        /// <summary>
        /// Looks up by CFOP code only, and writes nothing when a match exists. In both cases it
        /// returns the object passed in, not the one found, so the caller uses that object's Id.
        /// </summary>
        private OperacaoFiscal BuscarOperacaoFiscalSeNaoExistirCria(OperacaoFiscal operacaoFiscal)
        {
            if (this._operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(operacaoFiscal.Cfop.Codigo)).IsNull())
            {
                this._operacaoFiscalRepositoryWrite.Update(operacaoFiscal);
            }

            return operacaoFiscal;
        }
    }
}
