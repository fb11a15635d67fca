/*
 * Maps a taxed IPI group onto an IIPITribFacade that is computed by percentage. Instanciar returns
 * null unless the object is a TIPI. Otherwise it loads the CST, base, rate and value into this
 * strategy's own fluent factory and returns itself, and Obter then builds the facade from that
 * factory.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Ipi
{
    public class IPITRIBStrategy<TIPI> : Strategy<TIPI, IIPITribFacade> where TIPI : IGrupoIpiTributado
    {
        private readonly IPITribFacadeFactory _ipitribFacadeFactory = FluentFactory<IPITribFacadeFactory>.Init();

        public IPITRIBStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IIPITribFacade> Instanciar()
        {
            if (Class.IsNot<TIPI>())
                return null;

            _ipitribFacadeFactory
                .SetarIpiPorUnidade(false)
                .SetarCodigoCst(Class.CstIPI.Codigo)
                .SetarValorBaseCalculo(Class.ValorBaseCalculo)
                .SetarPercentual(Class.PercentualIpi)
                .SetarValor(Class.Valor) ;

            return this;
        }

        public override IIPITribFacade Obter()
        {
            return _ipitribFacadeFactory.Criar();
        }
    }
}
