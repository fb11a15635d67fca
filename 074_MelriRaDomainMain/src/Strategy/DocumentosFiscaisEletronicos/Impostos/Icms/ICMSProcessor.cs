/*
 * Builds an ICMS facade from a single IPercentual. Each ICMS group strategy is created with that
 * same percentage and registered in the inherited Lista. ObterResultado then fills one fluent
 * factory slot per group, taking the value from the first registered strategy that yields that
 * group's facade type, or null when none does. The result therefore contains only the groups that
 * the registered strategies supply.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMSProcessor : Processor<IPercentual, IICMSFacade, IDocumentoFiscalCoreFacade>
    {
        /// <summary>
        /// The percentage goes only to the base constructor, and this class declares no fields of
        /// its own.
        /// </summary>
        public ICMSProcessor(IPercentual percentual) : base(percentual)
        {
        }

        /// <summary>
        /// Every strategy receives the same percentage instance. What gets registered is the value
        /// returned by Instanciar, not the strategy object itself. If Lista keeps insertion order,
        /// this order is also the order in which the FirstOrDefault lookups in ObterResultado see
        /// the entries.
        /// </summary>
        protected override void AdicionarEstrategias(IPercentual percentual)
        {
            Adicionar(new ICMS00Strategy<IGrupoIcms00>(percentual).Instanciar());
            Adicionar(new ICMS02Strategy<IGrupoIcms02>(percentual).Instanciar());
            Adicionar(new ICMS10Strategy<IGrupoIcms10>(percentual).Instanciar());
            Adicionar(new ICMS15Strategy<IGrupoIcms15>(percentual).Instanciar());
            Adicionar(new ICMS20Strategy<IGrupoIcms20>(percentual).Instanciar());
            Adicionar(new ICMS30Strategy<IGrupoIcms30>(percentual).Instanciar());
            Adicionar(new ICMS40ICMS41ICMS50Strategy<IGrupoIcms40Icms41Icms50>(percentual).Instanciar());
            Adicionar(new ICMS51Strategy<IGrupoIcms51>(percentual).Instanciar());
            Adicionar(new ICMS53Strategy<IGrupoIcms53>(percentual).Instanciar());
            Adicionar(new ICMS60Strategy<IGrupoIcms60>(percentual).Instanciar());
            Adicionar(new ICMS61Strategy<IGrupoIcms61>(percentual).Instanciar());
            // ICMS61 is registered a second time, with IPercentualMonofasicoRetidoAnteriormente as
            // its type argument. If both registrations yield an IStrategy<IICMS61Facade>, only the
            // one Lista returns first reaches SetarIcms61.
            Adicionar(new ICMS61Strategy<IPercentualMonofasicoRetidoAnteriormente>(percentual).Instanciar());
            Adicionar(new ICMS70Strategy<IGrupoIcms70>(percentual).Instanciar());
            Adicionar(new ICMS90Strategy<IGrupoIcms90>(percentual).Instanciar());
            Adicionar(new ICMSSTStrategy<IGrupoIcmsST>(percentual).Instanciar());
            Adicionar(new ICMSSN101Strategy<IGrupoIcmsSn101>(percentual).Instanciar());
            Adicionar(new ICMSSN102ICMSSN103ICMSSN300ICMSSN400Strategy<IGrupoIcmsSn102IcmsSn103IcmsSn300IcmsSn400>(percentual).Instanciar());
            Adicionar(new ICMSSN201Strategy<IGrupoIcmsSn201>(percentual).Instanciar());
            Adicionar(new ICMSSN202ICMSSN203Strategy<IGrupoIcmsSn202IcmsSn203>(percentual).Instanciar());
            Adicionar(new ICMSSN500Strategy<IGrupoIcmsSn500>(percentual).Instanciar());
            Adicionar(new ICMSSN900Strategy<IGrupoIcmsSn900>(percentual).Instanciar());
        }

        /// <summary>
        /// Each of the twenty setters receives the Obter result of the first Lista entry that
        /// implements the matching IStrategy interface. The null-conditional operator passes null
        /// when no entry matches, so an absent group does not throw here. Criar runs only after all
        /// setters have been applied.
        /// </summary>
        protected override IICMSFacade ObterResultado()
        {
            return FluentFactory<ICMSFacadeFactory>
                .Init()
                .SetarIcms00(Lista.OfType<IStrategy<IICMS00Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms02(Lista.OfType<IStrategy<IICMS02Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms10(Lista.OfType<IStrategy<IICMS10Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms15(Lista.OfType<IStrategy<IICMS15Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms20(Lista.OfType<IStrategy<IICMS20Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms30(Lista.OfType<IStrategy<IICMS30Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms40(Lista.OfType<IStrategy<IICMS40Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms51(Lista.OfType<IStrategy<IICMS51Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms53(Lista.OfType<IStrategy<IICMS53Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms60(Lista.OfType<IStrategy<IICMS60Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms61(Lista.OfType<IStrategy<IICMS61Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms70(Lista.OfType<IStrategy<IICMS70Facade>>().FirstOrDefault()?.Obter())
                .SetarIcms90(Lista.OfType<IStrategy<IICMS90Facade>>().FirstOrDefault()?.Obter())
                .SetarIcmsST(Lista.OfType<IStrategy<IICMSSTFacade>>().FirstOrDefault()?.Obter())
                .SetarIcmsSn101(Lista.OfType<IStrategy<IICMSSN101Facade>>().FirstOrDefault()?.Obter())
                .SetarIcmsSn102(Lista.OfType<IStrategy<IICMSSN102Facade>>().FirstOrDefault()?.Obter())
                .SetarIcmsSn201(Lista.OfType<IStrategy<IICMSSN201Facade>>().FirstOrDefault()?.Obter())
                .SetarIcmsSn202(Lista.OfType<IStrategy<IICMSSN202Facade>>().FirstOrDefault()?.Obter())
                .SetarIcmsSn500(Lista.OfType<IStrategy<IICMSSN500Facade>>().FirstOrDefault()?.Obter())
                .SetarIcmsSn900(Lista.OfType<IStrategy<IICMSSN900Facade>>().FirstOrDefault()?.Obter())
                .Criar();
        }
    }
}
