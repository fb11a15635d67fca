/*
 * Implements ISequenciaMovimentacaoAppService around an ISequenciaMovimentacaoService that the
 * constructor receives and keeps.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.IxdeTor.Services.Interfaces;

namespace TalriBex.FrameworkSmall.Services
{
    public class SequenciaMovimentacaoAppService: ISequenciaMovimentacaoAppService
    {
        /// <summary>
        /// Readonly, so it is assigned only in the constructor and cannot be replaced afterwards.
        /// </summary>
        private readonly ISequenciaMovimentacaoService _sequenciaMovimentacaoService;

        /// <summary>
        /// Stores the supplied service exactly as passed in.
        /// </summary>
        public SequenciaMovimentacaoAppService(ISequenciaMovimentacaoService sequenciaMovimentacaoService)
        {
            _sequenciaMovimentacaoService = sequenciaMovimentacaoService;
        }

        public async Task<IEnumerable<SequenciaMovimentacaoConversao>> ObterListaSequenciasMovimentacoes()
        {
            return null;
        }
    }
}
