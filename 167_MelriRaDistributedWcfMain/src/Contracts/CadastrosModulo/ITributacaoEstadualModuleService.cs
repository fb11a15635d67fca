/*
 * Declares the WCF contract for state tax rules. On top of the shared CRUD and reference-based add
 * and update contracts, it adds one operation that applies a Simples Nacional percentage.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    public interface ITributacaoEstadualModuleService : ICrudService<TributacaoEstadualDto>, IHybridService<TributacaoEstadualDto>, IPesquisarAtivos, IAtualizar<TributacaoEstadualDto>, IPesquisarInativos, IAdicionar<TributacaoEstadualDto>, IReferenciaAdicionarService<TributacaoEstadualDto>, IReferenciaAtualizarService<TributacaoEstadualDto>
    {
        /// <summary>
        /// Void and synchronous: the only sign of failure is an ApplicationServiceError fault. The
        /// percentage is a decimal, so it carries no binary floating-point rounding.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AplicarPercentualSimplesNacional(string uf, decimal percentualSimplesNacional, string tributacaoEstadualReferencia);
    }
}
