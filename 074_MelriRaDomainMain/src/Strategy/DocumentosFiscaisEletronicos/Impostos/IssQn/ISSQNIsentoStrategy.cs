/*
 * Builds the ISSQN facade for service items whose ISS is exempt. Instanciar accepts the wrapped
 * object only if it is a TISS whose ISS is exactly ISSIsento or ISSIsentoDigitado, and returns
 * null in every other case. On a match it fills the fluent factory with zero amounts and the
 * item's location, activity and indicator fields, then returns itself. Obter builds from whatever
 * the factory holds, so it reflects the item only after Instanciar has succeeded.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IssQn
{
    public class ISSQNIsentoStrategy<TISS> : Strategy<TISS, IISSQNFacade> where TISS : IItemDocumentoFiscalServico
    {
        private readonly ISSQNFacadeFactory _factory = FluentFactory<ISSQNFacadeFactory>.Init();

        public ISSQNIsentoStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IISSQNFacade> Instanciar()
        {
            // Both ISS classes are tested with the exact-type helper rather than Is, which the PIS
            // strategies use; the item itself only needs to pass the IsNot check.
            if (HelperObject.IsNot<TISS>(Class) || 
                (!HelperObject.IsExactlyObject<ISSIsento>(Class.ISS) && 
                !HelperObject.IsExactlyObject<ISSIsentoDigitado>(Class.ISS)))
                return null;

            // Exempt ISS has no base, rate or amount, so all three are fixed at zero. The
            // municipality, activity code and both indicators are still copied from the item.
            _factory
                .SetarValorBaseCalculo(decimal.Zero)
                .SetarPercentual(decimal.Zero)
                .SetarValor(decimal.Zero)
                .SetarCodigoMunicipioOcorrencia(Class.CodigoIbgeMunicipioOcorrencia)
                .SetarCodigoAtividade(Class.Servico.CodigoAtividade.Codigo)
                .SetarIndicadorExigibilidade(Class.ISS.IndicadorExigibilidade)
                .SetarIndicadorIncentivoFiscal(Class.ISS.IndicadorIncentivoFiscal);

            return this;
        }
        public override IISSQNFacade Obter()
        {
            return _factory.Criar();
        }
    }
}
