/*
 * Maps a non-taxed IPI group onto an IIPINTFacade. Instanciar checks that the wrapped object is a
 * TIPI and copies its CST code into this strategy's own fluent factory, and Obter builds the
 * facade from that factory, so Instanciar must run first.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Ipi
{
    public class IPINTStrategy<TIPI> : Strategy<TIPI, IIPINTFacade> where TIPI : IGrupoIpiNaoTributado
    {
        private readonly IPINTFacadeFactory _ipintFacadeFactory = FluentFactory<IPINTFacadeFactory>.Init();

        public IPINTStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IIPINTFacade> Instanciar()
        {
            // A null result marks this strategy as not applicable, and IpiProcessor's OfType
            // lookup then skips it.
            if (Class.IsNot<TIPI>())
                return null;

            _ipintFacadeFactory
                .SetarCodigoCst(Class.CstIPI.Codigo);

            return this;
        }

        public override IIPINTFacade Obter()
        {
            return _ipintFacadeFactory.Criar();
        }
    }
}
