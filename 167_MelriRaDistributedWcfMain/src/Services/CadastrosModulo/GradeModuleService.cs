/*
 * Exposes grade registration operations as a WCF service. Each method awaits the matching call on
 * the injected IGradeAppService and returns its result unchanged, so all business rules live
 * behind that contract. Every method carries a Permissao demand with module 2. The right value
 * follows the operation kind: 1 on both searches, 2 on adding and on ObterDtoAsync, and 3 on the
 * update methods. With PerCall, WCF builds a new instance for each call, so the single field is
 * never shared between requests.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Security.Permissions;
namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    /// <summary>
    ///     Implementação do serviço GradeModuleService
    ///     Utiliza as classes de relacionamento entre dependências
    /// </summary>
    [ApplicationErrorHandler]
    [Protected]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class GradeModuleService : IGradeModuleService
    {
        /// <summary>
        /// Set once in the constructor and never checked for null, so every method relies on the
        /// host having supplied it.
        /// </summary>
        private readonly IGradeAppService _gradeAppService;

        public GradeModuleService(IGradeAppService gradeAppService)
        {
            _gradeAppService = gradeAppService;
        }
        
        [Permissao(SecurityAction.Demand, Modulo = 2, Direito = 2)]
        public async Task<GradeDto> AdicionarAsync(GradeDto gradeDto)
        {
            return await _gradeAppService.Adicionar(gradeDto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 2, Direito = 3)]
        public async Task<GradeDto> AtualizarAsync(GradeDto gradeDto)
        {
            return await _gradeAppService.Atualizar(gradeDto);
        }

        /// <summary>
        /// The three arguments pass through unchanged, so any limits on page number or page size
        /// are applied by PesquisarAtivos, not here.
        /// </summary>
        [Permissao(SecurityAction.Demand, Modulo = 2, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, short pagina, short tamanho)
        {
            return await _gradeAppService.PesquisarAtivos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 2, Direito = 1)]
        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, short pagina, short tamanho)
        {
            return await _gradeAppService.PesquisarInativos(informacao, pagina, tamanho);
        }

        [Permissao(SecurityAction.Demand, Modulo = 2, Direito = 2)]
        public async Task<GradeDto> ObterDtoAsync()
        {
            return await _gradeAppService.ObterDto();
        }

        [Permissao(SecurityAction.Demand, Modulo = 2, Direito = 3)]
        public async Task<GradeDto> AtualizarDtoAsync(GradeDto dto)
        {
            // Despite its name, this method delegates to PreencherDto rather than Atualizar, while
            // still demanding the update right 3.
            return await _gradeAppService.PreencherDto(dto);
        }

        [Permissao(SecurityAction.Demand, Modulo = 2, Direito = 2)]
        public async Task<IEnumerable<LinhaColunaDto>> AdicionarLinhasColunasAsync(IEnumerable<LinhaColunaDto> dtos)
        {
            return await _gradeAppService.AdicionarLinhasColunas(dtos);
        }
    }
}
