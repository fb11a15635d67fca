/*
 * Declares the WCF contract, marked with ProtectedAttribute, for PafEcf register files. It does
 * not inherit IGeradorArquivoModuleService but declares its own
 * ObterLinhasParaGeracaoDoArquivoAsync for GeradorArquivoRegistrosPafEcfDto. Alongside it are
 * operations returning RegistroZ4Dto, RegistroW4Dto and RequisicaoExternaDto collections.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes.RequisicoesExternas;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IGeradorArquivoRegistrosPafEcfModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivoAsync(GeradorArquivoRegistrosPafEcfDto parametrosGeracaoArquivo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RegistroZ4Dto>> ObterRegistrosZ4ArquivoVendasIdentificasCpfCnpj(GeradorArquivoVendasIdentificadasCpfCnpjPafEcfDto parametrosGeracaoArquivo);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RegistroW4Dto>> ObterRegistrosW4ArquivoRequisicaoExterna(GeradorArquivoRequisicaoExternaDto parametro);

        /// <summary>
        /// Takes a raw string named informacao instead of a parameter DTO, and returns
        /// RequisicaoExternaDto rather than RegistroW4Dto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<RequisicaoExternaDto>> ObterRegistrosW4(string informacao);
    }
}
