/*
 * Contract to read a person's credit-check service records by person reference, and to save one
 * record with the caller's identity.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IConsultaServicoCreditoAppService
    {
        Task<IEnumerable<ConsultaServicoCreditoDto>> Obter(string pessoaReferencia);
        Task Salvar(ConsultaServicoCreditoDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
