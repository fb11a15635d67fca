/*
 * Reads and writes a company's server configuration and answers related queries. Salvar projects
 * the incoming DTO into an entity, updates it and then publishes it as an event. Obter loads the
 * configuration by company id, projects it back and attaches the serial of the injected
 * Habilitacao. IsPafNfce combines the company's registered address with the stored configuration,
 * and AlterarTipoEmissao loads the stored configuration and overwrites only its three
 * emission-type choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.ConfiguracoesServidorModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.BackupsRestaurados;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Backups;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class ConfiguracaoServidorAppService : IConfiguracaoServidorAppService
    {
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryBaseWrite<ConfiguracaoServidor> _configuracaoServidorRepositoryWrite;
        private readonly IRepositoryRead<BackupRestaurado> _backupRestauradoRepositoryRead;
        /// <summary>
        /// Typed as Emitente, but IsPafNfce casts the result to Pessoa to reach the address data.
        /// </summary>
        private readonly IRepositoryRead<Emitente> _pessoaRepositoryRead; 
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Injected once per service; its Serial is what Obter reports, not anything stored in the
        /// configuration entity.
        /// </summary>
        private readonly Habilitacao _habilitacao;

        public ConfiguracaoServidorAppService(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IRepositoryBaseWrite<ConfiguracaoServidor> configuracaoServidorRepositoryWrite, IEventPublisher eventPublisher, IRepositoryRead<BackupRestaurado> backupRestauradoRepositoryRead, IRepositoryRead<Emitente> pessoaRepositoryRead, Habilitacao habilitacao)
        {
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _configuracaoServidorRepositoryWrite = configuracaoServidorRepositoryWrite;
            _eventPublisher = eventPublisher;
            this._backupRestauradoRepositoryRead = backupRestauradoRepositoryRead;
            this._pessoaRepositoryRead = pessoaRepositoryRead;
            _habilitacao = habilitacao;
        }
        public void Salvar(ConfiguracaoServidorDto dto, string idEmpresa)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "ConfiguracaoServidorDto");
            // The entity is built only from the DTO plus the company id, so what gets written is
            // what the caller sent; publishing follows the update so subscribers see the persisted
            // state.
            var entity = ConfiguracaoServidorProjection.Morfar(dto, idEmpresa);
            _configuracaoServidorRepositoryWrite.Update(entity); 
            _eventPublisher.Publish(entity);

        }
        public ConfiguracaoServidorDto Obter(string idEmpresa)
        {
            var entity = _configuracaoServidorRepositoryRead.Get(idEmpresa);
            // A missing configuration is stopped here by the assertion instead of failing later
            // inside the projection.
            AssertionConcern.AssertArgumentFalse(entity.IsNull(), "Configuração não localizada!");
            var dto = ConfiguracaoServidorProjection.ProjectedAsDto(entity);
            dto.Habilitacao = new HabilitacaoDto {Serial = _habilitacao.Serial};
            return dto;
        }
        public async Task<IEnumerable<BackupRestauradoDto>> ObterBackupsRestaurados()
        {
            // Page 1 with a size of Int32.MaxValue and an empty search text fetches every restored
            // backup in a single page, ordered ascending by Id.
            var page = await _backupRestauradoRepositoryRead.Find(
                EntityBaseSpecification<BackupRestaurado>.All(),
                string.Empty, 1, Int32.MaxValue, Infrastructure.Crosscutting.Enum.SortType.ASC, o => o.Id);

            return BackupRestauradoProjection.ProjectAsCollectionDto(page.Lista);
        }
        public Task<bool> IsPafNfce(string idEmpresa)
        {
            return Task.Factory.StartNew(() =>
            {
                // The company is looked up by the parsed reference, while the configuration below
                // is read with the raw idEmpresa string.
                var idEmpresaParsed = HelperObjectId.TryParseReferencia(idEmpresa);
                var empresa = (Pessoa) _pessoaRepositoryRead.GetById(idEmpresaParsed);

                // Equals is ordinal and case-sensitive, so only the exact state code "SC"
                // qualifies; a company in any other state gets false without the configuration
                // being read.
                if (empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.Equals("SC"))
                {
                    var configuracao = _configuracaoServidorRepositoryRead.Get(idEmpresa);

                    return configuracao.NFe.NfceConfigurada;
                }

                return false;
            });
        }
        public void AlterarTipoEmissao(ConfiguracaoServidorDto configuracao, Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity)
        {
            // Loads the stored configuration for the user rather than building one from the DTO,
            // so only the three emission-type combos below change and every other setting keeps
            // its stored value.
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            ((ComboBox)configuracaoServidor.NFe.TipoEmissaoNFe).SetarValor(configuracao.NFe.TipoEmissaoNFe.Valor);
            ((ComboBox)configuracaoServidor.NFe.TipoEmissaoCTe).SetarValor(configuracao.NFe.TipoEmissaoCTe.Valor);
            ((ComboBox)configuracaoServidor.NFe.TipoEmissaoMDFe).SetarValor(configuracao.NFe.TipoEmissaoMDFe.Valor);
            _configuracaoServidorRepositoryWrite.Update(configuracaoServidor);
        }
    }
}
