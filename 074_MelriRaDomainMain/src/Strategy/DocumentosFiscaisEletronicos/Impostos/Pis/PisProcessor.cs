/*
 * Turns one PIS/COFINS record into the PIS facade. AdicionarEstrategias registers one candidate
 * strategy per supported concrete type for each facade kind: rate, quantity, non-taxed and other.
 * Each Instanciar returns null unless pis is of that strategy's type argument and meets its other
 * checks. ObterResultado then fills each of the four facade slots from the first registered
 * strategy of that kind, or null when none exists.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Pis
{
    public class PisProcessor : Processor<IPISCOFINS, IPISFacade, IDocumentoFiscalCoreFacade>
    {
        public PisProcessor(IPISCOFINS pis) : base(pis)
        {
            
        }

        /// <summary>
        /// Registration order matters because ObterResultado takes the first strategy of each kind.
        /// A type can be registered under several kinds: PISCOFINSTributadoSaida is offered both to
        /// PISAliqStrategy and to PISOutrPercentualStrategy.
        /// </summary>
        protected override void AdicionarEstrategias(IPISCOFINS pis)
        {
            Adicionar(new PISAliqStrategy<PISCOFINSTributadoEntrada>(pis).Instanciar());
            Adicionar(new PISAliqStrategy<PISCOFINSTributadoEntradaDigitado>(pis).Instanciar());

            Adicionar(new PISAliqStrategy<PISCOFINSTributadoSaida>(pis).Instanciar());
            Adicionar(new PISAliqStrategy<PISCOFINSTributadoSaidaDigitado>(pis).Instanciar());

            Adicionar(new PISQtdeStrategy<PISCOFINSPorUnidadeEntrada>(pis).Instanciar());
            Adicionar(new PISQtdeStrategy<PISCOFINSPorUnidadeEntradaDigitado>(pis).Instanciar());

            Adicionar(new PISQtdeStrategy<PISCOFINSPorUnidadeSaida>(pis).Instanciar());
            Adicionar(new PISQtdeStrategy<PISCOFINSPorUnidadeSaidaDigitado>(pis).Instanciar());

            // Of the substitution-tax types, only the output one with revenue nature is registered
            // here for the non-taxed group.
            Adicionar(new PISNTStrategy<PISCOFINSNaoTributadoComNaturezaReceitaSaida>(pis).Instanciar());
            Adicionar(new PISNTStrategy<PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaida>(pis).Instanciar());

            // These per-unit types are registered a second time, after the PISQtdeStrategy
            // registrations, this time for the "other" group by quantity.
            Adicionar(new PISOutrQuantidadeStrategy<PISCOFINSPorUnidadeEntrada>(pis).Instanciar());
            Adicionar(new PISOutrQuantidadeStrategy<PISCOFINSPorUnidadeEntradaDigitado>(pis).Instanciar());
            Adicionar(new PISOutrQuantidadeStrategy<PISCOFINSPorUnidadeSaida>(pis).Instanciar());
            Adicionar(new PISOutrQuantidadeStrategy<PISCOFINSPorUnidadeSaidaDigitado>(pis).Instanciar());

            Adicionar(new PISOutrPercentualStrategy<PISCOFINSNaoTributadoEntrada>(pis).Instanciar());

            Adicionar(new PISOutrPercentualStrategy<PISCOFINSTributadoSaida>(pis).Instanciar());
            Adicionar(new PISOutrPercentualStrategy<PISCOFINSTributadoSaidaDigitado>(pis).Instanciar());

            Adicionar(new PISOutrPercentualStrategy<PISCOFINSTributadoEntrada>(pis).Instanciar());
            Adicionar(new PISOutrPercentualStrategy<PISCOFINSTributadoEntradaDigitado>(pis).Instanciar());

            Adicionar(new PISOutrPercentualStrategy<PISCOFINSOutrasEntrada>(pis).Instanciar());
            Adicionar(new PISOutrPercentualStrategy<PISCOFINSOutrasEntradaDigitado>(pis).Instanciar());

            Adicionar(new PISOutrPercentualStrategy<PISCOFINSOutrasSaida>(pis).Instanciar());
            Adicionar(new PISOutrPercentualStrategy<PISCOFINSOutrasSaidaDigitado>(pis).Instanciar());

            Adicionar(new PISOutrPercentualStrategy<PISCOFINSOutrosSaida>(pis).Instanciar());
            Adicionar(new PISOutrPercentualStrategy<PISCOFINSOutrosEntrada>(pis).Instanciar());

            Adicionar(new PISOutrPercentualStrategy<PISCOFINSOutros>(pis).Instanciar());
            Adicionar(new PISOutrPercentualStrategy<PISCOFINSOutrosDigitado>(pis).Instanciar());
        }

        protected override IPISFacade ObterResultado()
        {
            // OfType filters Lista by strategy interface, and ?. turns a missing kind into null.
            // For example, a PISCOFINSPorUnidadeSaida with a per-unit CST produces a
            // PISQtdeStrategy, so SetarPisQtde receives a facade while the Aliq and NT slots
            // receive null.
            return PISFacadeFactory.Init()
                .SetarPisAliq(Lista.OfType<IStrategy<IPISAliqFacade>>().FirstOrDefault()?.Obter())
                .SetarPisQtde(Lista.OfType<IStrategy<IPISQtdeFacade>>().FirstOrDefault()?.Obter())
                .SetarPisNT(Lista.OfType<IStrategy<IPISNTFacade>>().FirstOrDefault()?.Obter())
                .SetarPisOutr(Lista.OfType<IStrategy<IPISOutrFacade>>().FirstOrDefault()?.Obter())
                .Criar();
        }
    }
}
