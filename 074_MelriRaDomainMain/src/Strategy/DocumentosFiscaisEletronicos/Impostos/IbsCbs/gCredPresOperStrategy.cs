/*
 * Exposes the operation presumed-credit facade for percentages that implement
 * IPercentualReformaTributaria.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IbsCbs
{
    public class gCredPresOperStrategy<TPercentual> : Strategy<TPercentual, IgCredPresOperFacade> where TPercentual : IPercentualReformaTributaria
    {
        private readonly gCredPresOperFacadeFactory descricao = FluentFactory<gCredPresOperFacadeFactory>.Init();

        public gCredPresOperStrategy(object @class) : base(@class)
        {
        }

        /// <summary>
        /// No Instanciar override exists here, so the base Strategy behaviour decides inclusion,
        /// and Obter creates the facade from a factory this class never fills.
        /// </summary>
        public override IgCredPresOperFacade Obter() => descricao.Criar();
    }
}
