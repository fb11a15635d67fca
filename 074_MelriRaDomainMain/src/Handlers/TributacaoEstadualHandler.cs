/*
 * When an emitente is persisted, this handler seeds one exempt state tax record for the UF of the
 * emitente's main national address, unless an active record for that UF already exists. Handle
 * checks for an existing record first. It then makes sure the operacao fiscal from
 * OperacaoFiscalCadastroInicial.Obter5102 is stored, looking it up by CFOP. Finally it builds a
 * TributacaoEstadual whose single UF entry has a non-contributor percentual that references that
 * operacao fiscal's Id.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class TributacaoEstadualHandler : IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly IRepositoryWrite<TributacaoEstadual> _tributacaoEstadualRepositoryWrite;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IRepositoryWrite<OperacaoFiscal> _operacaoFiscalRepositoryWrite;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;

        public TributacaoEstadualHandler(IRepositoryWrite<TributacaoEstadual> tributacaoEstadualRepositoryWrite, IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead, IRepositoryWrite<OperacaoFiscal> operacaoFiscalRepositoryWrite, IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead)
        {
            _tributacaoEstadualRepositoryWrite = tributacaoEstadualRepositoryWrite;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _operacaoFiscalRepositoryWrite = operacaoFiscalRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
        }

        /// <summary>
        /// The UF sigla goes into the description, so "SP" gives "Isento - SP", and the UF's IBGE
        /// code keys the only UFTributacao. The CST comes from the emitente's own
        /// initial-registration situation, and origem mercadoria is fixed at 0. The operacao fiscal
        /// is referenced by its Id as a string, taken at the moment this runs.
        /// </summary>
        private void ConfigurarTributacaoEstadualCadastroInicial(Emitente emitenteCadastroInicial, OperacaoFiscal operacaoFiscal)
        {
            TributacaoEstadual tributacaoEstadual = FluentFactory<TributacaoEstadualFactory>
                .Init()
                    .SetarDescricao(string.Format("Isento - {0}", emitenteCadastroInicial.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla))
                        .SetarTributacaoEcf(TributacaoEcf
                            .Criar()
                                .ComTributacao(Tributacao.Isento)
                                    .Build())
                                        .AdicionarUfTributacao(FluentFactory<UFTributacaoFactory>
                                            .Init()
                                                .SetarUf(emitenteCadastroInicial.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                                                    .SetarPercentualParaNaoContribuinte(FluentFactory<PercentualFactory>
                                                        .Init()
                                                            .SetarCodigoSituacaoTributaria(emitenteCadastroInicial.ObterSituacaoTributariaCadastroInicial().Codigo, false)
                                                                .SetarCodigoOrigemMercadoria(0)
                                                                    .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToString())
                                                                        .Criar())
                                            .Criar())
                    .Criar();

            // Only the root is added here; the nested UF and percentual objects travel inside it
            // and are not added on their own.
            _tributacaoEstadualRepositoryWrite.Add(tributacaoEstadual);
        }

        /// <summary>
        /// Looks up an operacao fiscal with the same CFOP code and writes the given object through
        /// Update only when none is found. Either way, the argument is returned rather than the
        /// looked-up instance.
        /// </summary>
        private OperacaoFiscal VerificarSeJaCadastrouOperacaoFiscal(OperacaoFiscal operacaoFiscal)
        {
            OperacaoFiscal operacaoFiscalRetorno = _operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(operacaoFiscal.Cfop.Codigo));

            if (operacaoFiscalRetorno == null)
                _operacaoFiscalRepositoryWrite.Update(operacaoFiscal);

            return operacaoFiscal;
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // The Ativo specification is combined with PorUf, so an inactive record for the UF
            // does not block seeding. Repeated emitente saves in a UF that already has an active
            // record create nothing.
            if (_tributacaoEstadualRepositoryRead.FindOne(TributacaoEstadualSpecifications.PorUf(EntitySpecification<TributacaoEstadual>.Ativo(), domainEvent.Emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf)) != null)
                return;

            // The argument is evaluated first, so the CFOP lookup and any Update happen before the
            // tax record that references the operacao fiscal is built and added.
            ConfigurarTributacaoEstadualCadastroInicial(domainEvent.Emitente, VerificarSeJaCadastrouOperacaoFiscal(OperacaoFiscalCadastroInicial.Obter5102()));
        }
    }
}
