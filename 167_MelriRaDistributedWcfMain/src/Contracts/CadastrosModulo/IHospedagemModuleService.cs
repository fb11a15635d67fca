/*
 * Declares the WCF service contract through which clients add, update, save and query
 * HospedagemDto records, and fetch report rows, attachments, items and a generated
 * MovimentacaoDto. Each operation is exposed with [OperationContract] and declares an
 * ApplicationServiceError fault, so a client can catch FaultException<ApplicationServiceError>
 * when the service raises one instead of getting a generic fault. Most operations return a Task
 * and run asynchronously on the service side, while ObterPessoa and ObterItensHospedagem return
 * their values directly. The interface also inherits the members of
 * IReferenciaAtualizarService<HospedagemDto>.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    // ReSharper disable once InconsistentNaming
    public interface IHospedagemModuleService : IReferenciaAtualizarService<HospedagemDto>
    {
        /// <summary>
        /// Add and update both take and return a whole HospedagemDto under a parameter named
        /// reserva. WCF sends a serialized copy, so changes made on the service side never reach
        /// the caller's instance, and the caller must keep the returned object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<HospedagemDto> AdicionarHospedagem(HospedagemDto reserva);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<HospedagemDto> AtualizarHospedagem(HospedagemDto reserva);

        /// <summary>
        /// situacaoQuarto is a bare int with no enum in this contract, so clients and service must
        /// agree on the numeric codes; the same applies to every operation below that takes it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemDto>> ObterHospedagensAtivas(PesquisaDto pesquisa, int situacaoQuarto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemDto>> ObterReservasPorNumeroQuarto(int numeroQuarto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoHospedagemDto>> ObterImagens(string hospedagemReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoHospedagemDto>> ObterArquivos(string hospedagemReferencia);

        /// <summary>
        /// verificarCheckOutAtrasado is the only extra switch that separates this from
        /// ObterHospedagensParaAdicionarReserva, which takes the same date range and
        /// situacaoQuarto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemDto>> ObterHospedagensPorData(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto, bool verificarCheckOutAtrasado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemDto>> ObterHospedagensParaAdicionarReserva(DateTime dataInicial, DateTime dataFinal, int situacaoQuarto);

        /// <summary>
        /// Returns HospedagemRelatorioDto rows rather than HospedagemDto, narrowed by the same
        /// dates and situacaoQuarto plus two plain string keys, agrupamentoReferencia and
        /// pessoaReferencia.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorDataRelatorio(DateTime dataInicial, DateTime dataFinal,
            int situacaoQuarto, string agrupamentoReferencia, string pessoaReferencia);

        /// <summary>
        /// Unlike the list reports, this returns a single HospedagemRelatorioTotalPorSituacaoDto,
        /// and ordenacao is another integer code whose accepted values this contract does not list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<HospedagemRelatorioTotalPorSituacaoDto> ObterHospedagensRelatorioTotalPorSituacao(DateTime dataInicial, DateTime dataFinal,
            int situacaoQuarto, string agrupamentoReferencia, int ordenacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemRelatorioDto>> ObterPrevisaoCheckIn(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemRelatorioDto>> ObterPrevisaoCheckOut(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PrevisaoRefeicaoHospedagemDto>> ObterPrevisaoRefeicao(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensEmAbertoPorPessoa(DateTime dataInicial, DateTime dataFinal,
            int situacaoQuarto, string pessoaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemDto>> ObterHospedagensFinalizadas(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Shares the PrevisaoRefeicaoHospedagemDto result with ObterPrevisaoRefeicao but takes
        /// only a start date instead of a range.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PrevisaoRefeicaoHospedagemDto>> ObterPrevisaoPorDiaReferencia(DateTime dataInicial);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<HospedagemDto> ObterHospedagemReferencia(string hospedagemReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemDto>> ObterHospedagensReservaHunit(string idReservaHunit);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensCrm(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHistoricoManutencoes(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// Combines a HospedagemDto, an ItemDto sequence and a PessoaDto into one MovimentacaoDto.
        /// All three travel as serialized copies, so the caller must send full objects.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> GerarDavOsHospedagem(HospedagemDto hospedagem, IEnumerable<ItemDto> itens, PessoaDto pessoa);

        /// <summary>
        /// Declared without a Task, unlike most operations here, so the implementation produces the
        /// PessoaDto for the given ClienteComandaDto synchronously.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        PessoaDto ObterPessoa(ClienteComandaDto clienteComandaDto);

        /// <summary>
        /// Also synchronous. Its ItemDto elements are the same type that SalvarHospedagem and
        /// GerarDavOsHospedagem accept as itens.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemDto> ObterItensHospedagem(string hospedagemReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<HospedagemDto> SalvarHospedagem(HospedagemDto hospedagem, IEnumerable<ItemDto> itens);

        /// <summary>
        /// This is the only report that takes agrupamentoReferencia without situacaoQuarto; the two
        /// report operations after it take dates alone.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensCanceladas(DateTime dataInicial, DateTime dataFinal, string agrupamentoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorDataCheckout(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HospedagemRelatorioDto>> ObterHospedagensPorPeriodoOcupacaoDiario(DateTime dataInicial, DateTime dataFinal);
    }
}
