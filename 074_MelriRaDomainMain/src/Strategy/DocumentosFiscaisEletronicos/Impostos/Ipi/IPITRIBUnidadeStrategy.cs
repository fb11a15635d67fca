/*
 * Builds an IPI tax facade for IPI charged per unit. Instanciar sets the per-unit flag, the IPI
 * CST, a quantity derived from the total and the unit value, the unit value and the total. Obter
 * builds the IIPITribFacade from that factory.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Ipi
{
    public class IPITRIBUnidadeStrategy<TIPI> : Strategy<TIPI, IIPITribFacade> where TIPI : IGrupoIpiTributadoPoUnidade
    {
        private readonly IPITribFacadeFactory _ipiTribFacadeFactory = FluentFactory<IPITribFacadeFactory>.Init();

        public IPITRIBUnidadeStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IIPITribFacade> Instanciar()
        {
            // Unlike the ICMS strategies, no situation code is checked; only Class.IsNot() stops
            // it with null.
            if (Class.IsNot()) return null;
            _ipiTribFacadeFactory.SetarIpiPorUnidade(true)
                .SetarCodigoCst(Class.CstIPI.Codigo)
                .SetarQuantidade(CalculoService.CalcularQuantidadeBaseadoNoImpostoPorUnidade(Class.Valor,Class.ValorUnidadeIpi))
                .SetarValorUnitario(Class.ValorUnidadeIpi)
                .SetarValor(Class.Valor);
            return this;
        }

        public override IIPITribFacade Obter()
        {
            return _ipiTribFacadeFactory.Criar();
        }
    }
}
