/*
 * Picks the ICMSUFDest facade for a tax rate. AdicionarEstrategias registers one
 * ICMSUFDestStrategy, typed on IPercentualInterestadual, through Adicionar. ObterResultado then
 * builds the facade from the first matching strategy in Lista.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMSUFDestProcessor : Processor<IPercentual, IICMSUFDestFacade, IDocumentoFiscalCoreFacade>
    {
        [MethodImpl( MethodImplOptions.NoInlining )]
        public ICMSUFDestProcessor( IPercentual percentual ) : base( percentual )
        {
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public ICMSUFDestProcessor()
        {
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        protected override void AdicionarEstrategias( IPercentual percentual )
        {
            Adicionar( new ICMSUFDestStrategy<IPercentualInterestadual>( percentual ).Instanciar() );
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        protected override IICMSUFDestFacade ObterResultado()
        {
            // Instanciar returns null when the rate does not fit, and OfType drops null entries.
            // So a rate that matched nothing yields a null result here instead of throwing.
            return Lista.OfType<IStrategy<IICMSUFDestFacade>>().FirstOrDefault()?.Obter();
        }
    }
}
