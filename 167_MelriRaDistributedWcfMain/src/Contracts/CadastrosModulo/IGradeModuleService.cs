/*
 * Declares the WCF service contract for GradeDto records, adding one task-based batch operation to
 * the inherited generic ones.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    using global::MelriRa.Distributed.Wcf.Core.Attributes;
    using MelriRa.Distributed.Wcf.Core.Contracts;
    using MelriRa.Application.Main.Dto.Cadastros.Grades;
    using MelriRa.Application.Main.Dto.Exceptions;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;

    [ServiceContract]
    [ProtectedAttribute]
    public interface IGradeModuleService : ICrudService<GradeDto>, IHybridService<GradeDto>, IPesquisarAtivos, IAtualizar<GradeDto>, IPesquisarInativos, IAdicionar<GradeDto>,
        IReferenciaAdicionarService<GradeDto>, IReferenciaAtualizarService<GradeDto>
    {
        /// <summary>
        /// Sends LinhaColunaDto items as a batch and gets a sequence back. WCF exposes the
        /// operation as AdicionarLinhasColunas, without the Async suffix.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<LinhaColunaDto>> AdicionarLinhasColunasAsync(IEnumerable<LinhaColunaDto> dtos);
    }
}
