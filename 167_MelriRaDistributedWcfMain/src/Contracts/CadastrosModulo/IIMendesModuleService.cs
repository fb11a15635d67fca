/*
 * Declares the WCF contract for the IMendes-named operations: product lookup by barcode or IMendes
 * code, a subscription call, bulk product updates, a consultation log query and four tax-data
 * lookups by reference. Every operation declares an ApplicationServiceError fault. AssinarServico
 * uses CadastroCliente and StatusCliente from the IMendes service classes rather than application
 * DTOs.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.CadastroClientes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    // ReSharper disable once InconsistentNaming
    public interface IIMendesModuleService
    {
        /// <summary>
        /// Obsolete only makes the compiler warn callers that build against this interface. It
        /// stays an OperationContract, so the operation is still exposed on the wire. Its
        /// codigoIMendes is an int defaulting to 0, where the replacement takes a string defaulting
        /// to null.
        /// </summary>
        [Obsolete(@"Use ObterProdutoPorCodigoBarrasOuCodigoIMendesSaneamentoGrades. Endpoint das regras fiscais IMendes sem uso no sistema.")]
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarrasOuCodigoIMendes(string codigoBarras = null, int codigoIMendes = 0, ProdutoServicoEmpresaDto produtoServicoEmpresaDto = null);

        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<StatusCliente> AssinarServico(CadastroCliente cadastroCliente);

        /// <summary>
        /// The two booleans, atualizarTributacaoFederalEEstadual and
        /// atualizarTributacaoReformaTributaria, are independent, and the contract accepts any
        /// combination of them, including both false, alongside the product list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<IEnumerable<string>> AtualizarProdutosConsultados(IEnumerable<ConsultaProdutoIMendesDto> listaProdutosParaAtualizar, bool atualizarTributacaoFederalEEstadual, bool atualizarTributacaoReformaTributaria);

        /// <summary>
        /// Filters the log by a date range, a produtoServicoEmpresaReferencia and a uf passed as a
        /// plain string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<IEnumerable<ConsultaProdutoIMendesLogDto>> ObterConsultaProdutoLog(System.DateTime dataInicial, System.DateTime dataFinal, string produtoServicoEmpresaReferencia, string uf);
        
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<int> SelecionarCodigoBarrasArtificialAutomaticamente();

        /// <summary>
        /// The four ObterTributacao...IMendes lookups each take one reference string. The estadual
        /// and federal ones return SaneamentoGradeGrupoDto, while the IbsCbs and Is ones return
        /// SaneamentoGradePeriodoDto.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<SaneamentoGradeGrupoDto> ObterTributacaoEstadualIMendes(string tributacaoEstadualReferencia);

        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<SaneamentoGradePeriodoDto> ObterTributacaoIbsCbsIMendes(string tributacaoIbsCbsReferencia);

        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<SaneamentoGradePeriodoDto> ObterTributacaoIsIMendes(string tributacaoIsReferencia);

        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<SaneamentoGradeGrupoDto> ObterTributacaoFederalIMendes(string tributacaoFederalReferencia);

        /// <summary>
        /// All three parameters default to null, so a C# caller compiling against this interface
        /// may pass only a codigoBarras or only a codigoIMendes. The defaults are not part of the
        /// WCF message, so a proxy client generated from service metadata must supply each
        /// argument.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarrasOuCodigoIMendesSaneamentoGrades(string codigoBarras = null, string codigoIMendes = null, ProdutoServicoEmpresaDto produtoServicoEmpresaDto = null);
    }
}
