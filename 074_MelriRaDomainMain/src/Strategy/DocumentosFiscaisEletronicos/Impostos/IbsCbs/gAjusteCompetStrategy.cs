/*
 * Fills the competence-adjustment facade for an IBS/CBS group. Instanciar checks that Class is an
 * IGrupoIbsCbs811 and looks up its tax classification. Only when that classification marks
 * competence-adjustment values as visible does it copy the year-month and the IBS and CBS
 * competence values into the shared factory. Obter later turns that factory into the facade.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IbsCbs
{
    public class gAjusteCompetStrategy<TPercentual> : Strategy<TPercentual, IgAjusteCompetFacade> where TPercentual : IGrupoIbsCbs811
    {
        private readonly gAjusteCompetFacadeFactory descricao = FluentFactory<gAjusteCompetFacadeFactory>.Init();

        public gAjusteCompetStrategy(object @class) : base(@class)
        {
        }
        
        public override IStrategy<IgAjusteCompetFacade> Instanciar()
        {
            if (Class.IsNull()) return null;
            
            if (Class.IsNot<IGrupoIbsCbs811>()) return null;

            // The classification is keyed by the pair of situation code and classification code. A
            // null result or a false ObterValoresDeAjustesDeCompetenciaVisivel flag both end in
            // null, which leaves this group out.
            var vo = new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(Class.SituacaoTributaria.Codigo, Class.ClassificacaoTributariaIbsCbs.Codigo);

            if (vo.IsNull() || !vo.ObterValoresDeAjustesDeCompetenciaVisivel)
                return null;
            
            descricao
                .SetarAnoMesCompetencia(Class.AnoMesCompetencia)
                .SetarValorIbsCompetencia(Class.ValorIbsCompetencia)
                .SetarValorCbsCompetencia(Class.ValorCbsCompetencia)
                .Criar();
            
            return this;
        }

        /// <summary>
        /// Obter only reads what Instanciar stored in the descricao factory, so it reflects the
        /// last values set there rather than reading Class again.
        /// </summary>
        public override IgAjusteCompetFacade Obter() => descricao.Criar();
    }
}
