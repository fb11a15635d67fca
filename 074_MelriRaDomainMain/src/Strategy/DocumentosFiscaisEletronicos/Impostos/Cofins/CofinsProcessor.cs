/*
 * Assembles the COFINS part of a fiscal document from one PIS/COFINS record. AdicionarEstrategias
 * tries each candidate strategy against the record; each Instanciar returns the strategy when its
 * type and conditions match and null otherwise, and every result goes to the base list.
 * ObterResultado then picks, for each facade kind (Aliq, NT, Outr, Qtde), the first matching
 * strategy and hands its facade to a combined factory. A record can therefore fill more than one
 * kind, but at most one strategy per kind.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System.Linq;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Cofins
{
    public class CofinsProcessor : Processor<IPISCOFINS, ICOFINSFacade, IDocumentoFiscalCoreFacade>
    {
        public CofinsProcessor(IPISCOFINS cofins)
            : base(cofins)
        {
        }

        /// <summary>
        /// Registration order is precedence: within one facade kind the earliest non-null strategy
        /// wins in ObterResultado, so reordering these lines changes which group is emitted when
        /// several match.
        /// </summary>
        protected override void AdicionarEstrategias(IPISCOFINS cofins)
        {
            Adicionar(new COFINSAliqStrategy<PISCOFINSTributadoEntrada>(cofins).Instanciar());
            Adicionar(new COFINSAliqStrategy<PISCOFINSTributadoEntradaDigitado>(cofins).Instanciar());
            Adicionar(new COFINSAliqStrategy<PISCOFINSTributadoSaida>(cofins).Instanciar());
            Adicionar(new COFINSAliqStrategy<PISCOFINSTributadoSaidaDigitado>(cofins).Instanciar());
            // The same per-unit types are offered to COFINSOutrQuantidadeStrategy further down as
            // well, so one record may be tried by both strategy families.
            Adicionar(new COFINSQtdeStrategy<PISCOFINSPorUnidadeEntrada>(cofins).Instanciar());
            Adicionar(new COFINSQtdeStrategy<PISCOFINSPorUnidadeEntradaDigitado>(cofins).Instanciar());
            Adicionar(new COFINSQtdeStrategy<PISCOFINSPorUnidadeSaida>(cofins).Instanciar());
            Adicionar(new COFINSQtdeStrategy<PISCOFINSPorUnidadeSaidaDigitado>(cofins).Instanciar());
            Adicionar(new COFINSNTStrategy<PISCOFINSNaoTributadoComNaturezaReceitaSaida>(cofins).Instanciar());
            Adicionar(new COFINSNTStrategy<PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaida>(cofins).Instanciar());
            Adicionar(new COFINSOutrQuantidadeStrategy<PISCOFINSPorUnidadeEntrada>(cofins).Instanciar());
            Adicionar(new COFINSOutrQuantidadeStrategy<PISCOFINSPorUnidadeEntradaDigitado>(cofins).Instanciar());
            Adicionar(new COFINSOutrQuantidadeStrategy<PISCOFINSPorUnidadeSaida>(cofins).Instanciar());
            Adicionar(new COFINSOutrQuantidadeStrategy<PISCOFINSPorUnidadeSaidaDigitado>(cofins).Instanciar());
            // Among these thirteen candidates, list order decides which one supplies the facade
            // when more than one instantiates within the same facade kind.
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSNaoTributadoEntrada>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSTributadoSaida>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSTributadoSaidaDigitado>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSTributadoEntrada>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSTributadoEntradaDigitado>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSOutrasEntrada>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSOutrasEntradaDigitado>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSOutrasSaida>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSOutrasSaidaDigitado>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSOutrosSaida>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSOutrosEntrada>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSOutros>(cofins).Instanciar());
            Adicionar(new COFINSOutrPercentualStrategy<PISCOFINSOutrosDigitado>(cofins).Instanciar());
        }

        /// <summary>
        /// OfType skips the null entries left by strategies that did not match, and FirstOrDefault
        /// yields null for a kind with no match. The null-conditional then passes null to that
        /// setter instead of calling Obter.
        /// </summary>
        protected override ICOFINSFacade ObterResultado()
        {
            return FluentFactory<COFINSFacadeFactory>.Init()
                    .SetarCofinsAliq(Lista.OfType<IStrategy<ICOFINSAliqFacade>>().FirstOrDefault()?.Obter())
                    .SetarCofinsNt(Lista.OfType<IStrategy<ICOFINSNTFacade>>().FirstOrDefault()?.Obter())
                    .SetarCofinsOutr(Lista.OfType<IStrategy<ICOFINSOutrFacade>>().FirstOrDefault()?.Obter())
                    .SetarCofinsQtde(Lista.OfType<IStrategy<ICOFINSQtdeFacade>>().FirstOrDefault()?.Obter())
                    .Criar();
        }
    }
}
