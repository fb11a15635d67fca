/*
 * Exposes password-ticket operations to mobile clients on top of the Senha read and write
 * repositories and the shared ISenhaAppService. Lookups and history updates go straight to the
 * repositories, while creating a ticket is handed to ISenhaAppService. Every public method catches
 * exceptions and returns the message in ApiData.Exception instead of throwing, so callers must
 * check that field as well as Data. The synchronous repository work runs inside
 * Task.Factory.StartNew so those methods can be awaited.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Senhas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Senhas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class SenhaMobileAppService : ISenhaMobileAppService
    {
        private readonly IRepositoryBaseWrite<Senha> _senhaRepositoryWrite;
        private readonly IRepositoryRead<Senha> _senhaRepositoryRead;
        private readonly ISenhaAppService _senhaAppService;

        public SenhaMobileAppService(IRepositoryBaseWrite<Senha> senhaRepositoryWrite, 
                                 IRepositoryRead<Senha> senhaRepositoryRead,
                                 ISenhaAppService senhaAppService)
        {
            _senhaRepositoryWrite = senhaRepositoryWrite;
            _senhaRepositoryRead = senhaRepositoryRead;
            _senhaAppService = senhaAppService;
        }

        /// <summary>
        /// Finds the one ticket in the announced situation on the given panel, returns it as a
        /// mobile DTO, then appends a viewed history entry and saves it. The DTO is projected
        /// before the history entry is added, so the returned data does not include that entry.
        /// </summary>
        public async Task<ApiData<SenhaMobileDto>> ObterSenha(string numeroPainel, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<SenhaMobileDto>();

                try
                {
                    // The panel number arrives as text and is converted with TryParseInteiro. The
                    // announced-situation specification is wrapped by the panel filter, so a
                    // ticket must meet both conditions to match.
                    var senha = _senhaRepositoryRead.FindOne(SenhaSpecification.PorNumeroPainel(SenhaSpecification.PorSituacaoSenhaAnunciada(), numeroPainel.TryParseInteiro()));

                    if (senha.IsNull())
                    {
                        // Thrown only to reach the catch below, which turns this message into
                        // result.Exception and leaves Data unset.
                        throw new Exception("Nenhuma senha localizada.");
                    }

                    result.Data = senha.ProjectedAsSenhaMobileDto();

                    //Histórico
                    senha.AdicionarHistorico(FluentFactory<HistoricoSenhaFactory>
                                                    .Init()
                                                    .SetarSituacaoSenha(new Visualizada())
                                                    .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                    .SetarObservacao("Senha visualizada")
                                                    .Criar());

                    // Update persists the new history entry, so without it the view would not be
                    // recorded.
                    _senhaRepositoryWrite.Update(senha);
                }
                catch (Exception ex)
                {
                    result.Exception = ex.Message;
                }
                return result;
            });
        }

        /// <summary>
        /// Loads the ticket by the DTO's Id and records a viewed history entry marked as coming
        /// from the mobile device; no other DTO field is read. Data becomes true only when the load
        /// and the update both succeed; otherwise it stays false and Exception holds the message.
        /// </summary>
        public async Task<ApiData<bool>> Concluir(SenhaMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<bool>();

                try
                { 
                    var senha = _senhaRepositoryRead.GetById(dto.Id.TryParseReferencia());

                    if (senha.IsNull())
                    {
                        throw new Exception("Nenhuma senha localizada.");
                    }

                    //Histórico
                    senha.AdicionarHistorico(FluentFactory<HistoricoSenhaFactory>
                                                    .Init()
                                                    .SetarSituacaoSenha(new Visualizada())
                                                    .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                    .SetarObservacao("Senha visualizada através do mobile")
                                                    .Criar());


                    _senhaRepositoryWrite.Update(senha);

                    result.Data = true;
                }
                catch (Exception ex)
                {
                    result.Exception = ex.Message;
                }

                return result;
            });
        }

        /// <summary>
        /// Builds a SenhaDto that carries only the value and hands creation to
        /// ISenhaAppService.Adicionar with true as the second argument. Because that call is
        /// already asynchronous, it is awaited directly here and not wrapped in StartNew.
        /// </summary>
        public async Task<ApiData<string>> Adicionar(AdicionarSenhaDto adicionarSenhaDto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<string>();

            try
            {
                var senha = new SenhaDto()
                {
                    Valor = adicionarSenhaDto.Valor.ToStringEmptyWhenNull()
                };

                var senhaDto = await _senhaAppService.Adicionar(senha, true, usuarioIdentity);

                // If the service returns null or a SenhaDtoNull instance, Data stays null and
                // Exception stays empty, so the caller gets neither an id nor an error.
                if (senhaDto.IsNotNull() && senhaDto.IsNot<SenhaDtoNull>())
                {
                    result.Data = senhaDto.Id;
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        public async Task<ApiData<bool>> ExcluirTodas(IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<bool>();

                try
                {
                    //Exclusão todos registros do mobile
                   _senhaRepositoryWrite.DeleteAll();

                   // Set only after DeleteAll returns without throwing.
                   result.Data = true;
                }
                catch (Exception ex)
                {
                    result.Exception = ex.Message;
                }
                return result;
            });
        }



        /// <summary>
        /// Returns up to numeroRegistros tickets from the given panel whose situation is anything
        /// other than Aguardando, highest Id first. For example, with numeroRegistros "3" and
        /// matching Ids 4, 9, 7 and 11, the result holds 11, 9 and 7.
        /// </summary>
        public async Task<ApiData<IEnumerable<SenhaMobileDto>>> ObterUltimasSenhas(string numeroPainel, string numeroRegistros)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<IEnumerable<SenhaMobileDto>>();

                try
                {
                    var lista = _senhaRepositoryRead.Find(SenhaSpecification.PorNumeroPainel(SenhaSpecification.PorSituacaoDiferente<Aguardando>(), numeroPainel.TryParseInteiro()))
                                                     .OrderByDescending(x => x.Id)
                                                     .Take(numeroRegistros.TryParseInteiro())
                                                     .ToListEmptyWhenNull();

                    result.Data = lista.ProjectedAsSenhaMobileCollectionDto();
                }
                catch (Exception ex)
                {
                    result.Exception = ex.Message;
                }
                return result;
            });
        }
        
    }
}
