/*
 * Builds the COFINS substitution facade for a PIS/COFINS record by trying four ST strategies,
 * covering entry and exit substitution types, and returning the facade of the first one that
 * instantiated.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System.Linq;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Cofins
{
    public class CofinsStProcessor : Processor<IPISCOFINS, ICOFINSSTFacade, IDocumentoFiscalCoreFacade>
    {
        public CofinsStProcessor(IPISCOFINS cofins)
            : base(cofins)
        {
        }

        protected override void AdicionarEstrategias(IPISCOFINS cofins)
        {
            // Each candidate returns null unless HelperObject matches the record to that type
            // argument and its Valor is non-zero.
            Adicionar(new COFINSSTStrategy<PISCOFINSSubstituicaoTributariaEntrada>(cofins).Instanciar());
            Adicionar(new COFINSSTStrategy<PISCOFINSSubstituicaoTributariaEntradaDigitado>(cofins).Instanciar());
            Adicionar(new COFINSSTStrategy<PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaida>(cofins).Instanciar());
            Adicionar(new COFINSSTStrategy<PISCOFINSSubstituicaoTributariaComNaturezaReceitaSaidaDigitado>(cofins).Instanciar());
        }

        protected override ICOFINSSTFacade ObterResultado()
        {
            // If none matched, for instance because Valor was zero, FirstOrDefault gives null and
            // the result is null rather than an empty facade.
            return Lista.OfType<IStrategy<ICOFINSSTFacade>>().FirstOrDefault()?.Obter();
        }
    }
}
