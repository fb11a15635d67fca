using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.OpcoesNotificacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Serviço utilizado para manipular as configurações para o envio de notificações
    /// </summary>
    public class OpcaoNotificacaoAppService : IOpcaoNotificacaoAppService
    {
        private readonly IRepositoryRead<OpcaoNotificacao> _repositoryRead;
        private readonly IRepositoryBaseWrite<OpcaoNotificacao> _repositoryWrite;

        /// <summary>
        /// Instancia a classe de serviço.
        /// </summary>        
        /// <param name="repositoryRead">Repositório de acesso a dados.</param>
        /// <param name="repositoryWrite">Repositório de acesso a dados.</param>
        public OpcaoNotificacaoAppService(IRepositoryRead<OpcaoNotificacao> repositoryRead,
            IRepositoryBaseWrite<OpcaoNotificacao> repositoryWrite)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
        }

        /// <summary>
        /// método que simplesmente apaga todos os registros e inseri as configurações atualizadas
        /// </summary>
        /// <param name="dtos">parâmetro</param>
        /// <returns>retorna o resultado da execução da respectiva função solicitda</returns>
        public async Task Salvar(IEnumerable<OpcaoNotificacaoDto> dtos)
        {
            // Null input throws before anything is deleted, so a null call leaves the stored
            // settings untouched; an empty collection still clears them all.
            AssertionConcern.AssertArgumentNotNull(dtos, "EncargoSocialDto");
            var OpcaoNotificacaos = OpcaoNotificacaoProjection.MorfarCollection(dtos);

// ReSharper disable once RedundantArgumentDefaultValue
            _repositoryWrite.DeleteAll();

            // DeleteAll runs before the add and is not awaited or wrapped in a transaction here,
            // so if AddAsync fails the table may be left empty. Skipping AddAsync on an empty set
            // makes saving an empty list mean "remove every option".
            if (OpcaoNotificacaos.Any())
                await _repositoryWrite.AddAsync(OpcaoNotificacaos);
        }
        /// <summary>
        /// retorna uma lista de OpcaoNotificacaoDto todas as configurações de OpcaoNotificacaoDto de notificação
        /// </summary>
        /// <returns>retorna o resultado da execução da respectiva função solicitda</returns>
        public async Task<IEnumerable<OpcaoNotificacaoDto>> Obter()
        {
            // Returns every stored option with no company filter, matching Salvar, which replaces
            // the whole set across all rows.
            var retorno = await _repositoryRead.FindAsync(EntityBaseSpecification<OpcaoNotificacao>.All());
            return OpcaoNotificacaoProjection.ProjectedAsCollectionDto(retorno);
        }
    }
}
