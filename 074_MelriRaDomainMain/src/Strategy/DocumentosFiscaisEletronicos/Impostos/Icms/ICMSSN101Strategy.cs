/*
 * Maps a tax rate group whose situation code is 101 onto an ICMSSN101 facade in two steps.
 * Instanciar checks the code and copies origin, code, and the Simples Nacional credit percentage
 * and value into the factory. Obter then builds the facade from that factory. Callers must run
 * Instanciar first and call Obter only on its non-null result.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMSSN101Strategy<TPercentual> : Strategy<TPercentual, IICMSSN101Facade>
        where TPercentual : IGrupoIcmsSn101
    {
        private readonly ICMSSN101FacadeFactory _iCMSSN101FacadeFactory = FluentFactory<ICMSSN101FacadeFactory>.Init();

        public ICMSSN101Strategy(object @class) : base(@class)
        {
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IStrategy<IICMSSN101Facade> Instanciar()
        {
            // A null Class, or any code other than 101, yields null instead of throwing, which
            // tells the caller that this strategy does not apply.
            if (HelperObject.IsNull(Class) || !Class.SituacaoTributaria.Codigo.Equals(101)) return null;

            _iCMSSN101FacadeFactory
                .SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarCodigoCSOSNCST(Class.SituacaoTributaria.Codigo)
                .SetarPercentualCreditoSimples(Class.PercentualSimplesNacional)
                .SetarValorCreditoSimples(Class.ValorCreditoSimplesNacional);

            return this;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IICMSSN101Facade Obter()
        {
            return _iCMSSN101FacadeFactory.Criar();
        }
    }
}
