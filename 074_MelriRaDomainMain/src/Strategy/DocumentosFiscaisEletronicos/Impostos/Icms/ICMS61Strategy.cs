/*
 * Builds the ICMS group for tax situation code 61 from the quantity, ad rem rate and value
 * retained earlier that Class carries. Instanciar returns null unless Class is non-null with code
 * 61. Otherwise it fills the per-instance ICMS61FacadeFactory and returns itself, and Obter then
 * builds the facade from that factory.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS61Strategy<TPercentual> : Strategy<TPercentual, IICMS61Facade>
        where TPercentual : IPercentualMonofasicoRetidoAnteriormente
    {
        readonly ICMS61FacadeFactory _facadeFactory = FluentFactory<ICMS61FacadeFactory>.Init();

        public ICMS61Strategy(object @class) : base(@class)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IICMS61Facade> Instanciar()
        {
            // A null Class or any other code leaves the factory unfilled and returns null.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(61))
                return null;

            _facadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo).SetarQuantidadeTributadaRetidaAnteriormente(Class.QuantidadeTributadaRetidaAnteriormente).SetarPercentualAdRemRetidoAnteriormente(Class.PercentualAdRemRetidoAnteriormente).SetarValorAdRemRetidoAnteriormente(Class.ValorAdRemRetidoAnteriormente);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IICMS61Facade Obter()
        {
            // Relies on Instanciar having filled the factory first.
            return _facadeFactory.Criar();
        }
    }
}
