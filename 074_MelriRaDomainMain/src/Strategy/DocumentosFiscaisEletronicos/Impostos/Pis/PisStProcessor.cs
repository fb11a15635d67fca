/*
 * Produces the PIS substitution-tax facade for a PIS/COFINS record. It registers a PISSTStrategy
 * only for the four substitution-tax types, input and output, typed and entered. ObterResultado
 * builds from the first strategy in the list and returns null when none matched.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Pis
{
    public class PisStProcessor : Processor<IPISCOFINS, IPISSTFacade, IDocumentoFiscalCoreFacade>
    {
        public PisStProcessor(IPISCOFINS pis) : base(pis)
        {
            
        }

        protected override void AdicionarEstrategias(IPISCOFINS pis)
        {
            // Each candidate is instantiated against the same pis. A record that is not of the
            // type argument, or that has a zero ST value, yields null.
            Adicionar(new PISSTStrategy<PISCOFINSSubstituicaoTributariaEntrada>(pis).Instanciar());
            Adicionar(new PISSTStrategy<PISCOFINSSubstituicaoTributariaEntradaDigitado>(pis).Instanciar());
            Adicionar(new PISSTStrategy<PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaida>(pis).Instanciar());
            Adicionar(new PISSTStrategy<PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaidaDigitado>(pis).Instanciar());
        }

        protected override IPISSTFacade ObterResultado()
        {
            // Only the first match is used, so its position in the registration order decides
            // which one wins.
            return Lista.OfType<IStrategy<IPISSTFacade>>().FirstOrDefault()?.Obter();
        }
    }
}
