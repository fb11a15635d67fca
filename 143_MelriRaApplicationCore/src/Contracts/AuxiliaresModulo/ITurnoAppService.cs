/*
 * Contract for cash shifts (turnos). It offers company-scoped add and update of TurnoDto, lookup
 * of the user's open shift, closing and checking of shifts, management of shift entries, paged
 * searches by shift situation, totals for agreement discounts and cancellations, and shifts by
 * closing period.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ITurnoAppService : IAdicionarEmpresaAppService<TurnoDto>,
        IAtualizarEmpresaAppService<TurnoDto>
    {
        Task<TurnoDto> ObterTurnoAbertoDoUsuario(IUsuarioIdentity usuarioIdentity);
        Task<TurnoDto> FecharTurno(TurnoDto dto, IUsuarioIdentity usuarioIdentity);
        void AdicionarLancamento(TurnoLancamentoDto turnoLancamentoDto, IUsuarioIdentity usuarioIdentity);
        void AtualizarLancamentos(IEnumerable<TurnoLancamentoDto> turnoMovimentacoesDto, IUsuarioIdentity usuarioIdentity);
        Task<IEnumerable<TurnoLancamentoDto>> ObterLancamentosDoTurno(TurnoDto dto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Paged searches default to page 1 with 30 records, and page and size are short, so values
        /// above 32767 cannot be passed.
        /// </summary>
        Task<PaginaEntityDto> PesquisarAtivos(SituacaoTurno situacao,
            IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30);
        Task<PaginaEntityDto> PesquisarInativos(SituacaoTurno situacao,
            IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30);
        /// <summary>
        /// These two totals take a shift id string and are synchronous, unlike the identity-based
        /// members around them.
        /// </summary>
        TotalConvenioTurnoDto ObterTotalDescontoConvenioAplicadoNoTurno(string idTurno);
        TotalCanceladasTurnoDto ObterTotalCancelamentosNoTurno(string idTurno);

        Task<IEnumerable<TurnoDto>> ObterTurnosPorPeriodoAsync(DateTime dataInicialFechamento, DateTime dataFinalFechamento, IUsuarioIdentity usuarioIdentity);

		/// <summary>
		/// Takes and returns a TurnoDto asynchronously, like FecharTurno.
		/// </summary>
		Task<TurnoDto> ConferirTurno(TurnoDto turnoDto, IUsuarioIdentity usuarioIdentity);
	}
}
