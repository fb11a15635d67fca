/*
 * Fills the presumed-credit facade from an IGrupoIbsCbs810 group. Instanciar copies the apuração
 * year-month, the credit classification type and the presumed credit value into the shared
 * factory, and Obter creates the facade from it.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IbsCbs
{
    public class gCredPresIBSZFMStrategy<TPercentual> : Strategy<TPercentual, IgCredPresIBSZFMFacade> where TPercentual : IGrupoIbsCbs810
    {
        private readonly gCredPresIBSZFMFacadeFactory descricao = FluentFactory<gCredPresIBSZFMFacadeFactory>.Init();

        public gCredPresIBSZFMStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IgCredPresIBSZFMFacade> Instanciar()
        {
            if (Class.IsNull()) return null;
            
            // Unlike the competence-adjustment and reversal strategies, no classification lookup
            // gates this group, so any Class that passes these two checks returns this.
            if (Class.IsNot<IGrupoIbsCbs810>()) return null;
            
            descricao
                .SetarAnoMesApuracao(Class.AnoMesApuracao)
                .SetarTipoClassificacaoCalculoPresumido((int)Class.TipoClassificacaoCalculoCreditoPresumido)
                .SetarValorCreditoPresumido(Class.ValorCreditoPresumidoCalculadoSobreSaldoDevedorApurado)
                .Criar();
            
            return this;
        }

        public override IgCredPresIBSZFMFacade Obter() => descricao.Criar();
    }
}
