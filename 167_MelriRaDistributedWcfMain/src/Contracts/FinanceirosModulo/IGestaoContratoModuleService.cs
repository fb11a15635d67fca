/*
 * Declares the WCF service contract for contract management, combining the add, update, reference,
 * active/inactive and advanced-search operations of its base interfaces with operations of its
 * own. Attachments and the contract template are fetched task-based. Cancelar, Renovar and
 * GerouFaturaFiscal are synchronous and return a GestaoContratoDto. Report queries filter by dates
 * or due days, CodigoDescricaoDto codes and a consolidado flag, and helper calls cover the
 * contract sequence, totals for a PesquisaDto and a check for an existing number.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo
{
    [ServiceContract]
    [Protected]
    public interface IGestaoContratoModuleService : IAdicionar<GestaoContratoDto>, IAtualizar<GestaoContratoDto>, IPesquisaAtivosInativosCustom,
        IReferenciaAdicionarService<GestaoContratoDto>, IReferenciaAtualizarService<GestaoContratoDto>, IPesquisaAvancadaService
    {
        /// <summary>
        /// ObterImagens is keyed by produtoEmpresaReferencia and ObterArquivos by
        /// contratoEmpresaReferencia, so the two lookups take different references even though both
        /// return AnexoContratoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoContratoDto>> ObterImagens(string produtoEmpresaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AnexoContratoDto>> ObterArquivos(string contratoEmpresaReferencia);

        /// <summary>
        /// The whole template travels as a single byte array in one reply message, so its size is
        /// bounded by the message size quotas of the binding on the receiving side.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<byte[]> ObterModeloContrato(string contratoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        GestaoContratoDto Cancelar(GestaoContratoHistoricoDto contratoHistoricoDto);

        /// <summary>
        /// Cancelar and Renovar take a GestaoContratoHistoricoDto, but this call takes a
        /// RecebimentoDto plus the contract id as a separate string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        GestaoContratoDto GerouFaturaFiscal(RecebimentoDto parcelaCriada, string idContrato);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        GestaoContratoDto Renovar(GestaoContratoHistoricoDto contratoHistoricoDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<GestaoContratoRelatorioDto>> ObterListaContratos(string pessoaReferencia, DateTime dataInicial,
            DateTime dataFinal, CodigoDescricaoDto tipoFaturamento, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, bool consolidado,
            string tipoContratoReferencia, string tecnicoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ContratoValidoDto>> ObterContratosValidos(bool isFaturaFiscal);

        /// <summary>
        /// diaInicialVencimento and diaFinalVencimento are plain int values rather than dates,
        /// unlike the DateTime range used by ObterListaContratos.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<GestaoContratoRelatorioDto>> ObterListaContratosPorVencimento(int diaInicialVencimento,
            int diaFinalVencimento, CodigoDescricaoDto tipoFaturamento, CodigoDescricaoDto situacao, bool consolidado, string tipoContratoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<GestaoContratoRelatorioDto>> ObterListaContratosSintetico(CodigoDescricaoDto tipoFiltroData, DateTime dataInicial, DateTime dataFinal,
            CodigoDescricaoDto tipoFaturamento, CodigoDescricaoDto situacaoAtivosInativos, CodigoDescricaoDto situacao, bool consolidado, string tipoContratoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        int ObterSequenciaContrato(ConfiguracaoDto configuracao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TotalContratoDto> ObterTotais(PesquisaDto pesquisaDto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        GestaoContratoDto ObterContratoPorId(string contratoReferencia);

        /// <summary>
        /// Sends both the long number and a contratoReferencia. Only a bool comes back, so the
        /// caller cannot tell from the answer which contract holds the number.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool ExisteContratoComNumero(long numeroContrato, string contratoReferencia);
    }
}
