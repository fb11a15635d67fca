/*
 * Authorization contract with two asynchronous variants, each returning an AutorizacaoDto for a
 * right code, module code and company id. One authorizes by user name and password, the other by a
 * hash.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IAutorizacaoAppService
    {
        Task<AutorizacaoDto> Autorizar(string nomeUsuario, string senha, int direitoCodigo, int moduloCodigo, string idEmpresa);

        Task<AutorizacaoDto> AutorizarHash(string hash, int direitoCodigo, int moduloCodigo, string idEmpresa);
    }
}
