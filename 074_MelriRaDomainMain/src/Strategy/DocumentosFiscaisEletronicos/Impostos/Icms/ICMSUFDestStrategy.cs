/*
 * Copies interstate, internal and FCP rates and values from a tax rate object into an ICMSUFDest
 * facade factory. Unlike the CSOSN strategies, it checks no situation code. Instanciar only tests
 * that Class is a TPercentual, fills the factory and returns itself. Obter then builds the facade
 * from that factory.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMSUFDestStrategy<TPercentual> : Strategy<TPercentual, IICMSUFDestFacade>
        where TPercentual : IPercentualInterestadual, IPercentualInterno, IPercentualFundoCombatePobreza
    {
        private readonly ICMSUFDestFacadeFactory _iCMSUFDestFacadeFactory = FluentFactory<ICMSUFDestFacadeFactory>.Init();

        public ICMSUFDestStrategy(object @class) : base(@class)
        {
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IStrategy<IICMSUFDestFacade> Instanciar()
        {
            // A Class that is not a TPercentual gives null, which the processor's OfType filter
            // then skips.
            if (HelperObject.IsNot<TPercentual>(Class)) return null;

            // The ICMS base prefers BaseCalculoIcmsEfetivo when Class also implements
            // IPercentualCobradoAnteriormentePorSubstituicaoTributaria. For example, with 80 there
            // and 100 in ValorBaseCalculoUFDestinatario, the base is 80, while the FCP base set at
            // the end of this chain stays 100.
            _iCMSUFDestFacadeFactory
                .SetarValorBaseCalculo(HelperObject.Is<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(Class) ? HelperObject.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(Class).BaseCalculoIcmsEfetivo : Class.ValorBaseCalculoUFDestinatario)
                .SetarPercentualCombatePobrezaUfDest(Class.PercentualFundoCombatePobreza)
                .SetarPercentualInterno(Class.PercentualInterno)
                .SetarPercentualInterestadual(Class.PercentualICMSInterestadual)
                .SetarPercentualPartilha(Class.PercentualPartilha)
                .SetarValorCombatePobrezaUfDest(Class.ValorICMSFundoCombatePobreza)
                .SetarValorIcmsDestinatario(Class.ValorICMSUFDestinatario)
                .SetarValorIcmsRemetente(Class.ValorICMSUFRemetente)
                .SetarValorBaseCalculoFCPUfDest(Class.ValorBaseCalculoUFDestinatario);

            return this;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IICMSUFDestFacade Obter()
        {
            return _iCMSUFDestFacadeFactory.Criar();
        }
    }
}
