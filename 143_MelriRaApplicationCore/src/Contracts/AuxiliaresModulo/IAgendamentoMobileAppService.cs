/*
 * Mobile scheduling contract whose three asynchronous methods all wrap their results in ApiData.
 * They list by person within a date range for the caller, list by animal reference, and save one
 * AgendamentoMobileDto with the caller's identity.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IAgendamentoMobileAppService
    {
        Task<ApiData<IEnumerable<AgendamentoMobileDto>>> Obter(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);

        Task<ApiData<IEnumerable<AgendamentoMobileDto>>> ObterPorAnimal(string animalReferencia);
        
        Task<ApiData<AgendamentoMobileDto>> Salvar(AgendamentoMobileDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
