/*
 * Declares the lodging service: adding, updating and saving stays, date-range queries and reports,
 * attachments, and turning a stay into a service-order document. Most queries take an idEmpresa
 * string to scope results to one company, while write operations take an IUsuarioIdentity. The
 * only inherited interface is IReferenciaAtualizarAppService, so add and update are declared here
 * explicitly.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IHospedagemAppService : IReferenciaAtualizarAppService<HospedagemDto>
    {
        /// <summary>
        /// The identity parameter is named idEmpresa but is typed IUsuarioIdentity, and the same
        /// holds for AtualizarHospedagem.
        /// </summary>
        Task<HospedagemDto> AdicionarHospedagem(HospedagemDto reserva, IUsuarioIdentity idEmpresa);
        Task<HospedagemDto> AtualizarHospedagem(HospedagemDto reserva, IUsuarioIdentity idEmpresa);
        /// <summary>
        /// situacaoQuarto is a plain int here, as it is in the other situation-filtered queries.
        /// </summary>
        Task<IEnumerable<HospedagemDto>> ObterHospedagensAtivas(PesquisaDto pesquisa, int situacaoQuarto, string idEmpresa);
        /// <summary>
        /// Filters only by room number, with no company or user parameter.
        /// </summary>
        Task<IEnumerable<HospedagemDto>> ObterReservasPorNumeroQuarto(int numeroQuarto);
        Task<IEnumerable<AnexoHospedagemDto>> ObterImagens(string hospedagemReferencia);
        Task<IEnumerable<AnexoHospedagemDto>> ObterArquivos(string hospedagemReferencia);
        /// <summary>
        /// Shares the date, situation and company parameters with
        /// ObterHospedagensParaAdicionarReserva, and adds only the verificarCheckOutAtrasado flag.
        /// </summary>
        Task<IEnumerable<HospedagemDto>> ObterHospedagensPorData(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, bool verificarCheckOutAtrasado, string idEmpresa);
        Task<IEnumerable<HospedagemDto>> ObterHospedagensParaAdicionarReserva(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, string idEmpresa);
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorDataRelatorio(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, string agrupamentoReferencia, string pessoaReferencia, string idEmpresa);
        /// <summary>
        /// Returns a single totals object rather than a list, and adds an int ordenacao parameter.
        /// </summary>
        Task<HospedagemRelatorioTotalPorSituacaoDto> ObterHospedagensRelatorioTotalPorSituacao(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, string agrupamentoReferencia, int ordenacao, string idEmpresa);
        Task<IEnumerable<HospedagemRelatorioDto>> ObterPrevisaoCheckIn(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        Task<IEnumerable<HospedagemRelatorioDto>> ObterPrevisaoCheckOut(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        Task<IEnumerable<PrevisaoRefeicaoHospedagemDto>> ObterPrevisaoRefeicao(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensEmAbertoPorPessoa(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, string pessoaReferencia, string idEmpresa);
        Task<IEnumerable<HospedagemDto>> ObterHospedagensFinalizadas(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        /// <summary>
        /// Takes one start date only, whereas ObterPrevisaoRefeicao takes a date range.
        /// </summary>
        Task<IEnumerable<PrevisaoRefeicaoHospedagemDto>> ObterPrevisaoPorDiaReferencia(DateTime dataInicial, string idEmpresa);
        Task<HospedagemDto> ObterHospedagemReferencia(string hospedagemReferencia, string idEmpresa);
        Task<IEnumerable<HospedagemDto>> ObterHospedagensReservaHunit(string idReservaHunit, string idEmpresa);
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensCrm(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHistoricoManutencoes(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        /// <summary>
        /// Takes the stay, its items and the person together and returns the generated
        /// MovimentacaoDto. ObterItensHospedagem and ObterPessoa return exactly the item and person
        /// types a caller can pass here.
        /// </summary>
        Task<MovimentacaoDto> GerarDavOsHospedagem(HospedagemDto hospedagemDto, IEnumerable<ItemDto> itens, PessoaDto pessoa, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Synchronous: takes a ClienteComandaDto and returns a PessoaDto for the given user.
        /// </summary>
        PessoaDto ObterPessoa(ClienteComandaDto clienteComandaDto, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ItemDto> ObterItensHospedagem(string hospedagemReferencia, string empresaReferencia);
        /// <summary>
        /// Parameter order differs from GerarDavOsHospedagem, because here the identity comes
        /// before the items list.
        /// </summary>
        Task<HospedagemDto> SalvarHospedagem(HospedagemDto hospedagem, IUsuarioIdentity usuarioIdentity, IEnumerable<ItemDto> itens);
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensCanceladas(DateTime dataInicial, DateTime dataFinal, string agrupamentoReferencia, string idEmpresa);
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorDataCheckout(DateTime dataInicial, DateTime dataFinal, string idEmpresa);
        /// <summary>
        /// This is the only date-range report that takes both idEmpresa and an IUsuarioIdentity.
        /// </summary>
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorPeriodoOcupacaoDiario(DateTime dataInicial, DateTime dataFinal, string idEmpresa, IUsuarioIdentity usuarioIdentity);
    }
}
