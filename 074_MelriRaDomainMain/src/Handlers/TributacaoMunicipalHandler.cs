/*
 * Seeds a default municipal tax setup when an emitter is persisted, keyed to the municipality of
 * the emitter's main national address. Handle first looks for an active TributacaoMunicipal for
 * that municipality and stops if one exists. Otherwise it makes sure the fiscal operation from
 * OperacaoFiscalCadastroInicial.Obter5933 is stored. It then adds a municipal taxation whose ISS
 * refers to that operation's Id.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class TributacaoMunicipalHandler : IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly IRepositoryWrite<TributacaoMunicipal> _tributacaoMunicipalRepositoryWrite;
        /// <summary>
        /// Despite its name, this reads TributacaoMunicipal records; Handle uses it for the
        /// existing-record check.
        /// </summary>
        private readonly IRepositoryRead<TributacaoMunicipal> _tributacaoEstadualRepositoryRead;
        private readonly IRepositoryWrite<OperacaoFiscal> _operacaoFiscalRepositoryWrite;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TributacaoMunicipalHandler(IRepositoryWrite<TributacaoMunicipal> tributacaoMunicipalRepositoryWrite,
            IRepositoryRead<TributacaoMunicipal> tributacaoEstadualRepositoryRead,
            IRepositoryWrite<OperacaoFiscal> operacaoFiscalRepositoryWrite, IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead)
        {
            _tributacaoMunicipalRepositoryWrite = tributacaoMunicipalRepositoryWrite;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _operacaoFiscalRepositoryWrite = operacaoFiscalRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AdicionarTributacaoMunicipalEmitente(Emitente emitente, OperacaoFiscal operacaoFiscal)
        {
            // The description is the fixed prefix plus the municipality name, for example
            // "Serviços Tributados 3% - " followed by the city name. The ISS rate is 3% on 100% of
            // the calculation base, with CST code 0. The fiscal operation is linked only by its Id
            // converted to a string.
            _tributacaoMunicipalRepositoryWrite.Add(FluentFactory<TributacaoMunicipalFactory>.Init()
                .SetarDescricao("Serviços Tributados 3% - " + emitente.Carteira.EnderecoPrincipalNacional.Municipio.Nome)
                .SetarMunicipio(emitente.Carteira.EnderecoPrincipalNacional.Municipio)
                    .SetarISS(FluentFactory<ISSFactory>.Init().SetarPercentual(3)
                        .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                            .SetarPercentualBaseCalculo(100).SetarCodigoCstISS(0)
                                .SetarIndicadorExigibilidade(IndicadorExigibilidade.Exigivel)
                                    .SetarNaturezaTributacaoIss(NaturezaTributacaoIss.Tributavel)
                                        .SetarTipoTributacaoIss(TipoTributacaoIss.TributavelAliquotaZero)
                                            .SetarAbaterValorIrrfDoTotalLiquido(true).SetarAbaterValorCsllDoTotalLiquido(true)
                                                .SetarTruncarValorImposto(false).SetarTipoImunidade(TipoImunidade.Nenhum)
                                                    .Criar())
                    .Criar()
                );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private OperacaoFiscal AdicionarOperacaoFiscal(OperacaoFiscal operacaoFiscal)
        {
            // An operation is added only when none with the same CFOP code is found, so repeated
            // events do not store duplicates of that code. Either way the method returns the
            // object it was given, not the one found.
            if (_operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(operacaoFiscal.Cfop.Codigo)).IsNull())
            {
                _operacaoFiscalRepositoryWrite.Add(operacaoFiscal);
            }

            return operacaoFiscal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // If an active record already exists for this municipality, nothing is created, so
            // handling another emitter in the same municipality adds nothing.
            if(_tributacaoEstadualRepositoryRead.FindOne(TributacaoMunicipalSpecifications.PorMunicipio(EntitySpecification<TributacaoMunicipal>.Ativo(), domainEvent.Emitente.Carteira.EnderecoPrincipalNacional.Municipio)) != null)
            {
                return;
            }

            // The operation is resolved first because the ISS built in
            // AdicionarTributacaoMunicipalEmitente takes its Id as the reference.
            AdicionarTributacaoMunicipalEmitente(domainEvent.Emitente, AdicionarOperacaoFiscal(OperacaoFiscalCadastroInicial.Obter5933()));
        }
    }
}
