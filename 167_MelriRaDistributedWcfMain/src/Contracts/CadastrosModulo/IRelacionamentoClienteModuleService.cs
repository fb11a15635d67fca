/*
 * Declares a WCF service contract of query operations about customers. Some calls cover a single
 * person over a date range: accumulated stock, movement history, contracts and schedules. Others
 * are broader listings of customers, birthdays, mailing lists, sales, defaulters and peak periods.
 * Every operation lists ApplicationServiceError as a fault contract, so a server failure can reach
 * the client as a typed fault. Most operations return Task and a few are synchronous, but a client
 * sees the same request and reply messages for both shapes.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    /// <summary>
    /// Carries the project's NoProtected marker, while the CRUD-style contracts in this folder,
    /// such as ISegmentacaoModuleService, carry Protected. Moving an operation between contracts
    /// therefore changes which marker applies to it.
    /// </summary>
    [ServiceContract]
    [NoProtected]
    public interface IRelacionamentoClienteModuleService
    {
        /// <summary>
        /// Returns one RelacionamentoClienteDto, not a sequence, for the person named by the string
        /// reference pessoaReferencia within the dataInicial to dataFinal range.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<RelacionamentoClienteDto> ObterEstoqueAcumuladoProdutos(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<GestaoContratoDto>> ObterContratosPorPessoa(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// The parameter order differs from the other per-person queries here. The two dates come
        /// first and pessoaReferencia comes last, so argument order cannot be copied from
        /// ObterHistoricosMovimentacaoPessoa.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AgendamentoDto>> PesquisarPorPessoa(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia);

        /// <summary>
        /// Takes a count of days rather than a date range, and returns the same PessoaRelatorioDto
        /// shape as ClientesPagaramDivida.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaRelatorioDto>> ClientesQueDeixaramDeComprar(int dias);

        /// <summary>
        /// Synchronous, unlike most of its neighbours. The returned sequence is enumerated when WCF
        /// serializes the reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<UltimaVendaProdutoDto> UltimaVendaProdutos(DateTime dataInicial, DateTime dataFinal);

        /// <summary>
        /// tipoPessoa and ordenacao are plain ints, so the contract accepts any value. Only the
        /// implementation decides which values are meaningful.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AniversarianteDto>> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, int tipoPessoa, int ordenacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaMalaDiretaDto>> ObterPessoaMalaDiretaSegmentacao(int mes, string idTipoSegmentacao, int ordenacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaMalaDiretaDto>> ObterPessoaMalaDiretaAgendamento(DateTime dataInicial,DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnimalAniversarianteDto>> ObterAnimaisAniversariantes(DateTime dataInicial, DateTime dataFinal, int ordenacao);

        /// <summary>
        /// Typed with the TipoPessoaCadastro enum, whereas ObterAniversariantes takes the person
        /// type as a raw int.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaDto>> ObterPessoasPorTipoCadastro(TipoPessoaCadastro tipoPessoa, bool ativo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemCreditoDebitoCashbackDto> ObterItensCreditoDebitoCashback();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoPorPessoaDto>> VendasPorCliente(DateTime dataInicial, DateTime dataFinal);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VendasPorProdutoDto>> VendasPorProduto(DateTime dataInicial, DateTime dataFinal, int preco, bool consolidado);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto>> VendedoresMaisVendem(DateTime dataInicial, DateTime dataFinal, string idVendedor);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ClienteInadimplenteDto>> ObterClientesInadimplentes(int numeroRegistros);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<VendaPeriodoDto>> ObterMovimentacoesPico(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<PessoaDto>> ObterPessoasComContratoAtivo();

        /// <summary>
        /// Synchronous like UltimaVendaProdutos. It is bounded by a date range instead of the day
        /// count that ClientesQueDeixaramDeComprar takes.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<PessoaRelatorioDto> ClientesPagaramDivida(DateTime dataInicial, DateTime dataFinal);
    }
}
