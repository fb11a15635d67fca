/*
 * Serves tax rate groups whose situation code is 102, 103, 300 or 400 with a single ICMSSN102
 * facade. Instanciar validates the code and passes on only origin and code; no rates or values are
 * copied. Obter then builds the facade from that factory, so the two calls must happen in that
 * order.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMSSN102ICMSSN103ICMSSN300ICMSSN400Strategy<TPercentual> : Strategy<TPercentual, IICMSSN102Facade>
        where TPercentual : IGrupoIcmsSn102IcmsSn103IcmsSn300IcmsSn400
    {
        private readonly ICMSSN102FacadeFactory _iCMSSN102FacadeFactory = FluentFactory<ICMSSN102FacadeFactory>.Init();

        public ICMSSN102ICMSSN103ICMSSN300ICMSSN400Strategy(object @class) : base(@class)
        {
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IStrategy<IICMSSN102Facade> Instanciar()
        {
            // Because && binds tighter than ||, this reads as "Class is null, or the code is none
            // of the four". For code 300 the && chain is false, so the method goes on to fill the
            // factory.
            if (HelperObject.IsNull(Class) || !Class.SituacaoTributaria.Codigo.Equals(102) && !Class.SituacaoTributaria.Codigo.Equals(103) && !Class.SituacaoTributaria.Codigo.Equals(300) && !Class.SituacaoTributaria.Codigo.Equals(400)) return null;

            _iCMSSN102FacadeFactory
                .SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarCodigoCSOSNCST(Class.SituacaoTributaria.Codigo);

            return this;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IICMSSN102Facade Obter()
        {
            return _iCMSSN102FacadeFactory.Criar();
        }
    }
}
