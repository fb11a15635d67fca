/*
 * Fluent builder for TotalgMonoFacade. It stores six monophasic totals, covering IBS and CBS for
 * each of three categories. Every setter returns the same builder, so calls can be chained in any
 * order, and Criar passes all six values positionally to a new facade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalgMonoFacadeFactory
    {
        /// <summary>
        /// All six fields start at 0. A pair left unset therefore shows up as zeros in the group
        /// rather than being omitted.
        /// </summary>
        private decimal _valorTotalIbsMonofasico;
        private decimal _valorTotalCbsMonofasico;
        private decimal _valorTotalIbsMonofasicoSujeitoRetencao;
        private decimal _valorTotalCbsMonofasicoSujeitoRetencao;
        private decimal _valorTotalIbsMonofasicoRetido;
        private decimal _valorTotalCbsMonofasicoRetido;

        /// <summary>
        /// Repeating a setter simply replaces the earlier value.
        /// </summary>
        public TotalgMonoFacadeFactory SetarValorTotalIbsMonofasico(decimal valorTotalIbsMonofasico)
        {
            _valorTotalIbsMonofasico = valorTotalIbsMonofasico;
            return this;
        }

        public TotalgMonoFacadeFactory SetarValorTotalCbsMonofasico(decimal valorTotalCbsMonofasico)
        {
            _valorTotalCbsMonofasico = valorTotalCbsMonofasico;
            return this;
        }

        /// <summary>
        /// This value ends up in vIBSMonoReten, not vIBSMonoRet.
        /// </summary>
        public TotalgMonoFacadeFactory SetarValorTotalIbsMonofasicoSujeitoRetencao(decimal valorTotalIbsMonofasicoSujeitoRetencao)
        {
            _valorTotalIbsMonofasicoSujeitoRetencao = valorTotalIbsMonofasicoSujeitoRetencao;
            return this;
        }

        public TotalgMonoFacadeFactory SetarValorTotalCbsMonofasicoSujeitoRetencao(decimal valorTotalCbsMonofasicoSujeitoRetencao)
        {
            _valorTotalCbsMonofasicoSujeitoRetencao = valorTotalCbsMonofasicoSujeitoRetencao;
            return this;
        }

        /// <summary>
        /// This value ends up in vIBSMonoRet; its CBS counterpart follows the same pattern.
        /// </summary>
        public TotalgMonoFacadeFactory SetarValorTotalIbsMonofasicoRetido(decimal valorTotalIbsMonofasicoRetido)
        {
            _valorTotalIbsMonofasicoRetido = valorTotalIbsMonofasicoRetido;
            return this;
        }

        public TotalgMonoFacadeFactory SetarValorTotalCbsMonofasicoRetido(decimal valorTotalCbsMonofasicoRetido)
        {
            _valorTotalCbsMonofasicoRetido = valorTotalCbsMonofasicoRetido;
            return this;
        }

        /// <summary>
        /// The six arguments must stay in constructor order, alternating IBS and CBS. Fields are
        /// not reset, so repeated calls give equal but separate groups.
        /// </summary>
        public ITotalgMonoFacade Criar()
        {
            return new TotalgMonoFacade(_valorTotalIbsMonofasico,
                _valorTotalCbsMonofasico,
                _valorTotalIbsMonofasicoSujeitoRetencao,
                _valorTotalCbsMonofasicoSujeitoRetencao,
                _valorTotalIbsMonofasicoRetido,
                _valorTotalCbsMonofasicoRetido
                );
        }
    }
}
