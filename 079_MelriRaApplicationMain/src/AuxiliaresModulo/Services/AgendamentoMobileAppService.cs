/*
 * Serves mobile clients reading and saving Agendamento records through repository read and write
 * abstractions. Queries build a Specification chain of filters, run it through the read
 * repository, sort the matches by DataHoraInicial and project them to mobile DTOs. Saving chooses
 * between insert and update by whether the DTO's Id matches a stored record. Each public method
 * catches any exception and returns its message in ApiData.Exception, so callers must check that
 * field rather than expect a throw.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class AgendamentoMobileAppService : IAgendamentoMobileAppService
    {
        #region Fields

        private readonly IRepositoryRead<Agendamento> _agendamentoRepositoryRead;
        private readonly IRepositoryBaseWrite<Agendamento> _agendamentoRepositoryWrite;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;

        #endregion

        #region Ctors

        public AgendamentoMobileAppService(IRepositoryRead<Agendamento> agendamentoRepositoryRead,
                                           IRepositoryBaseWrite<Agendamento> agendamentoRepositoryWrite,
                                           IUsuarioRepositoryRead usuarioRepositoryRead)
        {
            _agendamentoRepositoryRead = agendamentoRepositoryRead;
            _agendamentoRepositoryWrite = agendamentoRepositoryWrite;
            _usuarioRepositoryRead = usuarioRepositoryRead;
        }


        #endregion

        #region Methods

        /// <summary>
        /// Returns the appointments in a date window, limited to the caller's own appointments when
        /// an identity is given, optionally narrowed to one pessoa, sorted ascending by start time.
        /// </summary>
        public async Task<ApiData<IEnumerable<AgendamentoMobileDto>>> Obter(string pessoaReferencia,
                                                                             DateTime dataInicial,
                                                                             DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            var apiData = new ApiData<IEnumerable<AgendamentoMobileDto>>();
            try
            {
                Specification<Agendamento> specification;

                // With an identity, the user is looked up by name first and its Id becomes the
                // innermost filter, wrapped by the two start-time bounds and the not-cancelled
                // filter. Without one, the chain starts from the not-cancelled filter and no user
                // restriction applies.
                if (HelperObject.IsNotNull(usuarioIdentity))
                    specification = AgendamentoSpecification.PorNaoCancelado(AgendamentoSpecification.PorDataHoraInicialMenorOuIgual(
                        AgendamentoSpecification.PorDataHoraInicialMaiorQue(AgendamentoSpecification.PorUsuario(ObterUsuario(usuarioIdentity).Id), dataInicial), dataFinal));
                else
                    specification = AgendamentoSpecification.PorDataHoraInicialMenorOuIgual(
                        AgendamentoSpecification.PorDataHoraInicialMaiorQue(AgendamentoSpecification.PorNaoCancelado(), dataInicial), dataFinal);

                // A null or empty reference skips the pessoa filter, so every pessoa in the window
                // is returned.
                if (!string.IsNullOrEmpty(pessoaReferencia))
                {
                    specification = AgendamentoSpecification.PorPessoa(specification, HelperObjectId.TryParseReferencia(pessoaReferencia));
                }

                var agendamentos = await _agendamentoRepositoryRead.FindAsync(specification);
                apiData.Data = agendamentos.OrderBy(agendamento => agendamento.DataHoraInicial).ProjectedAsMobileCollectionDto();
            }
            catch (Exception e)
            {
                // Only the message is kept; Data keeps its default value, so on failure the caller
                // receives the error text and no list.
                apiData.Exception = e.Message;
            }

            return apiData;
        }

        /// <summary>
        /// An empty animal reference leaves only the not-cancelled filter, so every non-cancelled
        /// appointment is returned, ordered by start time.
        /// </summary>
        public async Task<ApiData<IEnumerable<AgendamentoMobileDto>>> ObterPorAnimal(string animalReferencia)
        {
            var apiData = new ApiData<IEnumerable<AgendamentoMobileDto>>();
            try
            {
                var specification = AgendamentoSpecification.PorNaoCancelado();
                if (!string.IsNullOrEmpty(animalReferencia)) specification = AgendamentoSpecification.PorAnimal(specification, HelperObjectId.TryParseReferencia(animalReferencia));

                var agendamentos = await _agendamentoRepositoryRead.FindAsync(specification);
                apiData.Data = agendamentos.OrderBy(agendamento => agendamento.DataHoraInicial).ProjectedAsMobileCollectionDto();
            }
            catch (Exception e)
            {
                apiData.Exception = e.Message;
            }

            return apiData;
        }

        /// <summary>
        /// Upserts: an empty Id always inserts; a non-empty Id that matches a stored record updates
        /// it; a non-empty Id with no match also inserts. For example, Id "" goes straight to
        /// Adicionar, while an Id with no stored record goes through GetById and then to Adicionar.
        /// </summary>
        public async Task<ApiData<AgendamentoMobileDto>> Salvar(AgendamentoMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<AgendamentoMobileDto>();
            try
            {
                if (string.IsNullOrEmpty(dto.Id))
                {
                    result.Data = (await Adicionar(dto)).ProjectedAsMobileDto();
                }
                else
                {
                    // The lookup uses the synchronous GetById, unlike the awaited write calls
                    // around it.
                    var agendamento = _agendamentoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));
                    if (HelperObject.IsNotNull(agendamento)) result.Data = (await Atualizar(dto, agendamento)).ProjectedAsMobileDto();
                    else result.Data = (await Adicionar(dto)).ProjectedAsMobileDto();
                }
            }
            catch (Exception e)
            {
                result.Exception = e.Message;
            }

            return result;
        }


        #region Privates

        /// <summary>
        /// Builds a new entity from the DTO rather than editing the loaded one; only the stored
        /// record's Id is carried over, so the update targets that record.
        /// </summary>
        private async Task<Agendamento> Atualizar(AgendamentoMobileDto dto, Agendamento agendamento)
        {
            var atualizado = dto.MorfarMobile().ComId(agendamento.Id.ToStringEmptyWhenDefault());
            await _agendamentoRepositoryWrite.UpdateAsync(atualizado);
            return atualizado;
        }

        /// <summary>
        /// Returns the entity that was passed to AddAsync, so the caller projects that object after
        /// the write.
        /// </summary>
        private async Task<Agendamento> Adicionar(AgendamentoMobileDto dto)
        {
            var agendamento = dto.MorfarMobile();
            await _agendamentoRepositoryWrite.AddAsync(agendamento);
            return agendamento;
        }

        /// <summary>
        /// Resolves the user by NomeUsuario; Obter reads Id from the result to filter by user.
        /// </summary>
        private UsuarioBase ObterUsuario(IUsuarioIdentity usuarioIdentity)
        {
            return _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario);
        }
        #endregion

        #endregion
    }
}
