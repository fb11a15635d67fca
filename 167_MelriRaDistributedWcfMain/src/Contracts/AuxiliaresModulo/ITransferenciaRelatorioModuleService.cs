namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using Application.Main.Dto.Exceptions;
    using Application.Main.Dto.Financeiros.Transferencias;
    using Core.Attributes;

    /// <summary>
    /// Contrato de serviço para Transferencia Relatorio
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface ITransferenciaRelatorioModuleService
    {
        /// <summary>
        /// Obter relatorio de transferencias através de um período
        /// </summary>
        /// <param name="dataInicial">Filtro de data inicial</param>
        /// <param name="dataFinal">Filtro de data final</param>
        /// <param name="situacao">Filtro de situação</param>
        /// <param name="contaOrigem">Filtro de conta origem</param>
        /// <param name="contaDestino">Filtro de conta destino</param>
        /// <param name="consolidado">Filtro do consolidado</param>
        /// <returns>Retorna informações da transferencia</returns>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<TransferenciaDto>> ObterListaDeTransferencias(DateTime dataInicial, DateTime dataFinal, int situacao, string contaOrigem, string contaDestino, bool consolidado);
    }
}
