namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using Application.Main.Dto.Exceptions;
    using Core.Attributes;
    using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

    /// <summary>
    /// Contrato para o serviço de Turno
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface ITurnoRelatorioModuleService
    {
        /// <summary>
        /// Obter resumo do turno
        /// </summary>
        /// <param name="turnoReferencia">referencia do turno</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ResumoTurnoDto> ObterResumoTurno(string turnoReferencia);

        /// <summary>
        /// Obter conferência do turno
        /// </summary>
        /// <param name="turnoReferencia">Referencia do turno</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConferenciaTurnoDto> ObterConferenciaTurno(string turnoReferencia);

        /// <summary>
        /// Obter lista de conferencia do turno através de um período e usuario que foi artualizada a ultima conferencia
        /// </summary>
        /// <param name="usuarioReferencia">Filtro de referencia do usuario</param>
        /// <param name="inicioPeriodo">inicio do periodo</param>
        /// <param name="fimPeriodo">fim do periodo</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<List<ConferenciaTurnoDto>> ObterListaConferenciaTurno(string usuarioReferencia, System.DateTime inicioPeriodo, System.DateTime fimPeriodo);

        /// <summary>
        /// Obter conferência sintética do turno
        /// </summary>
        /// <param name="turnoReferencia">Referencia do turno</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConferenciaTurnoSinteticoDto> ObterConferenciaTurnoSintetico(string turnoReferencia);

        /// <summary>
        /// Obter sangrias e suprimentos do período
        /// </summary>
        /// <param name="dataInicial">Filtro de Data Inicial</param>
        /// <param name="dataFinal">Filtro de Data Final</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<SangriasSuprimentosPeriodoDto>> ObterSangriasSuprimentosPeriodo(System.DateTime dataInicial, System.DateTime dataFinal);

        /// <summary>
        /// Obter resumo de conferência do turno
        /// </summary>
        /// <param name="turnoReferencia">Referencia do turno</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ResumoConferenciaTurnoDto> ObterResumoConferenciaTurno(string turnoReferencia);
    }
}
