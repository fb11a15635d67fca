/*
 * Declares the WCF contract, marked with ProtectedAttribute, for the accounting export file. It
 * inherits ObterLinhasParaGeracaoDoArquivoAsync closed over ParametrosArquivoContabilidadeDto. It
 * adds e-mailing, a synchronous parameter lookup, an XML check for a date, and a summary by origin
 * and situation for a date.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    [ProtectedAttribute]
    [ServiceContract]
    public interface IGeradorArquivoContabilidadeModuleService : IGeradorArquivoModuleService<ParametrosArquivoContabilidadeDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<string>> EnviarEmailAsync(GeradorArquivoContabilidadeDto geradorArquivoContabilidadeDto);

        /// <summary>
        /// Returns the same DTO type that the inherited line-generation operation takes, so a
        /// client can fetch parameters here and pass them back there.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ParametrosArquivoContabilidadeDto ObterParametrosExportarArquivoDto();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoSemXmlDto>> ValidarXmlDocumentoFiscaisEletronicos(System.DateTime data);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CodigoDescricaoValorDto>> ResumoPorOrigemESituacao(System.DateTime data);
    }
}
