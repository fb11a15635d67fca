/*
 * Declares the contract for FarmaciaPopularDto records: inherited active search, add and update,
 * plus pre-authorized search, authorization confirmation, receipt reversal and a date-range
 * listing of MinisterioSaudeDto entries.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IFarmaciaPopularAppService : IPesquisaAtivosEmpresaAppService, IAdicionarEmpresaAppService<FarmaciaPopularDto>, IAtualizarEmpresaAppService<FarmaciaPopularDto>
    {
        Task<IEnumerable<FarmaciaPopularDto>> PesquisarPreAutorizados(IUsuarioIdentity usuarioIdentity, string informacao);
        
        /// <summary>
        /// Identifies the record by idFarmaciaPopular plus a long numero, takes no user identity,
        /// and returns a sequence of strings.
        /// </summary>
        Task<IEnumerable<string>> ConfirmarAutorizacao(long numero, string idFarmaciaPopular);

        Task<FarmaciaPopularDto> EstornarRecebimento(string idFarmaciaPopular);

        Task<IEnumerable<MinisterioSaudeDto>> PesquisarAutorizacoesRecebidas(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity);
    }
}
