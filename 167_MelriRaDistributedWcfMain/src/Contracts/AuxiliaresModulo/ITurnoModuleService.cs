namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using Application.Main.Dto;
    using Application.Main.Dto.Auxiliares.Turnos;
    using Application.Main.Dto.Exceptions;
    using Core.Attributes;
    using Infrastructure.Crosscutting.Dto.Relatorios;
    using Infrastructure.Crosscutting.Enum;

    /// <summary>
    /// Contrato de serviço de Turno
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface ITurnoModuleService : IAdicionar<TurnoDto>, IAtualizar<TurnoDto>
    {
        /// <summary>
        /// Obter turno aberto do usuário
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TurnoDto> ObterTurnoAbertoDoUsuarioLogadoAsync();

        /// <summary>
        /// Fechar turno
        /// </summary>
        /// <param name="turnoDto">Dto do turno que será fechado</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TurnoDto> FecharTurnoAsync(TurnoDto turnoDto);

        /// <summary>
        /// Adicionar lançamento no turno
        /// </summary>
        /// <param name="turnoLancamentoDto">Adiciona um lançamento no turno.</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AdicionarLancamento(TurnoLancamentoDto turnoLancamentoDto);

        /// <summary>
        /// Atualizar várias movimentações de um turno
        /// </summary>
        /// <param name="turnoMovimentacoesDto">Dados que serão atualizados</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AtualizarMovimentacoesAsync(IEnumerable<TurnoLancamentoDto> turnoMovimentacoesDto);

        /// <summary>
        /// Metodo adiciona um Datatransfer com os turnos filtradas
        /// </summary>
        /// <param name="situacao">Situação do turno Aberto ou Fechado</param>
        /// <param name="informacao">Texto para ser pesquisado</param>
        /// <param name="pagina">Página que será pesquisada</param>
        /// <param name="tamanho">Tamanho da página pesquisada</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarAtivosAsync(SituacaoTurno situacao, string informacao, short pagina, short tamanho);

        /// <summary>
        /// Metodo adiciona um Datatransfer com os turnos filtradas
        /// </summary>
        /// <param name="situacao">Situação do turno Aberto ou Fechado</param>
        /// <param name="informacao">Texto para ser pesquisado</param>
        /// <param name="pagina">Página que será pesquisada</param>
        /// <param name="tamanho">Tamanho da página pesquisada</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarInativosAsync(SituacaoTurno situacao, string informacao, short pagina, short tamanho);

        /// <summary>
        /// Obter movimentações do turno
        /// </summary>
        /// <param name="turnoDto">Turno com as movimentações</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TurnoLancamentoDto>> ObterMovimentacoesDoTurnoAsync(TurnoDto turnoDto);

        /// <summary>
        /// Obter total descontos por convenio aplicado no turno
        /// </summary>
        /// <param name="idTurno">Código do turno</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        TotalConvenioTurnoDto ObterTotalDescontoConvenioAplicadoNoTurno(string idTurno);

        /// <summary>
        /// Obter total cancelamentos do turno
        /// </summary>
        /// <param name="idTurno">Código do turno</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        TotalCanceladasTurnoDto ObterTotalCancelamentosNoTurno(string idTurno);

        /// <summary>
        /// Obter turnos por período pela data de fechamento
        /// </summary>
        /// <param name="dataInicialFechamento">Data inicial da data de fechamento</param>
        /// <param name="dataFinalFechamento">Data final da data de fechamento</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TurnoDto>> ObterTurnosPorPeriodoAsync(DateTime dataInicialFechamento, DateTime dataFinalFechamento);

        /// <summary>
        /// Conferir turno
        /// </summary>
        /// <param name="turnoDto">Dto do turno que será conferido</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TurnoDto> ConferirTurnoAsync(TurnoDto turnoDto);
    }
}
