/*
 * Declares the WCF contract through which clients add, update status of, delete and query
 * AbastecimentoDto records and run encerrante, stock and price checks. Every operation lists
 * ApplicationServiceError as a fault contract, so a service-side failure reaches the client as
 * that typed fault rather than a generic one. Most operations are synchronous, while
 * ObterAbastecimentosDto and ObterAbastecimentosPorPeriodo return Task. The contract also inherits
 * the operations of IPesquisarAtivos.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    /// <summary>
    /// Operation names here must stay unique, because WCF rejects a contract with overloaded
    /// methods unless each overload is given its own Name.
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface IPostoCombustivelModuleService : IPesquisarAtivos
    {
        /// <summary>
        /// None of the void operations set IsOneWay, so the caller waits until the service finishes
        /// and still receives any ApplicationServiceError fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarStatusAbastecimentosAfericao(IEnumerable<string> abastecimentos);

        /// <summary>
        /// Unlike the other status updates, this one takes no abastecimento ids; it receives a
        /// TipoMovimentacao, a document identifier and numeroFabricacao instead.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarStatusAbastecimentosCupomFiscal(TipoMovimentacao tipoMovimentacao, string identificadorDocumento, string numeroFabricacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarStatusAbastecimentosCancelado(IEnumerable<string> idsAbastecimentos);

        /// <summary>
        /// Takes a sequence of ids, whereas
        /// AtualizarStatusAbastecimentoEmitidoCupomFiscalAutomatico and
        /// AtualizarStatusAbastecimentosEmitidoCupomFiscalManualmente each take one id with the
        /// same coo, DateTime and numeroFabricacao.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarStatusAbastecimentosEmitidoCupomFiscal(IEnumerable<string> idsAbastecimentos, int coo, DateTime dataHora, string numeroFabricacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarImpressoComprovanteAbastecimento(string idAbastecimento);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarStatusAbastecimentosEmitidoNotaFiscal(IEnumerable<string> idsAbastecimentos, long numeroNotaFiscal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void ExcluirAbastecimento(IEnumerable<string> idsAbastecimentos);

        /// <summary>
        /// Uses the coo and numeroFabricacao pair that the cupom fiscal status updates also
        /// receive.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<AbastecimentoDto> ObterAbastecimentosPorCupomFiscal(int coo, string numeroFabricacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<string> ObterRelatorioEncerrantes();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<string> ObterRelatorioEncerrantesPorPeriodo(DateTime dataHoraInicial, DateTime dataHoraFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarAbastecimentosVerificadoReducaoZ();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarStatusAbastecimentoEmitidoCupomFiscalAutomatico(string idAbastecimento, int coo, DateTime dataHora, string numeroFabricacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool VerificarLancamentoEstoqueFisicoCombustivel(DateTime dataMovimento);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AdicionarDescontinuidadeEncerrante(DescontinuidadeEncerranteDto descontinuidadeEncerrante);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AdicionarRegistroEstoqueFisicoCombustivel(DateTime dataMovimento);

        /// <summary>
        /// Each Adicionar operation from here on takes idBico and volume and returns an
        /// AbastecimentoDto. Their extra arguments differ: a DateTime, a nota fiscal number typed
        /// int (AtualizarStatusAbastecimentosEmitidoNotaFiscal takes a long), or nothing.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        AbastecimentoDto AdicionarAfericaoManual(string idBico, decimal volume, DateTime dataHoraPerdaComunicacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        AbastecimentoDto AdicionarAbastecimentoNotaManual(string idBico, decimal volume, int numeroNotaFiscal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        AbastecimentoDto AdicionarAbastecimentoCupomFiscalManual(string idBico, decimal volume);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        AbastecimentoDto AdicionarAbastecimentoCupomFiscalAutomatico(string idBico, decimal volume);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarStatusAbastecimentosEmitidoCupomFiscalManualmente(string idAbastecimento, int coo, DateTime dataEmissao, string numeroFabricacao);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<AbastecimentoDto> VerificarVolumeRemanescente(DateTime data);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<string> ObterAbastecimentosPorMovimentacao(TipoMovimentacao tipoMovimentacao, string identificadorDocumento);

        /// <summary>
        /// Returning Task makes this an asynchronous service operation, but WCF exposes it under
        /// the method name like any other, so a proxy may call it either way.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AbastecimentoDto>> ObterAbastecimentosDto(IEnumerable<string> abastecimentosReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<AbastecimentoDto>> ObterAbastecimentosPorPeriodo(DateTime dataInicial, DateTime dataFinal);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool VerificarAlteracaoPreco();
    }
}
