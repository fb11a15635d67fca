/*
 * Holds IBS and CBS presumed-credit percentages and a presumed-credit code, and derives a
 * calculation base from the document item bound through SetarItem. The base goes to CalculoService
 * with the item's reform-tax base amount and a fixed 100 percent, or with zero while no item is
 * bound. Neither presumed-credit value uses the stored percentages.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using System.ComponentModel.DataAnnotations.Schema;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualImunidadeNaoIncidencia : PercentualReformaTributaria, 
        IGrupoIbsCbs410, 
        IPercentualReformaTributariaDigitado, 
        IPercentualReformaTributaria, 
        IPercentualCreditoPresumido, 
        IPercentualEstornoCredito
    {
        protected IItemDocumentoAuxiliar Item;
        public virtual decimal PercentualCreditoPresumidoIbs { get; protected set; }
        public virtual decimal PercentualCreditoPresumidoCbs { get; protected set; }
        public virtual decimal ValorBaseCalculo => CalculoService.CalcularBaseCalculoImposto(Item?.ValorParaCalculoBaseImpostoReformaTributaria ?? decimal.Zero, PercentualBaseCalculo);
        /// <summary>
        /// Always zero whatever PercentualCreditoPresumidoIbs holds, so a stored percentage of 5
        /// still yields a credit value of 0; the CBS value below behaves the same.
        /// </summary>
        public virtual decimal ValorCreditoPresumidoIbs => decimal.Zero;
        public virtual decimal ValorCreditoPresumidoCbs => decimal.Zero;
        public virtual CodigoCreditoPresumidoIbsCbs CodigoCreditoPresumidoIbsCbs { get; protected set; }
        public virtual decimal PercentualBaseCalculo => 100;

        public override string ToString()
        {
            return $"{base.ToString()}";
        }

        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            base.SetarItem(item);
            // Stored so ValorBaseCalculo reads the item on every access rather than a value
            // captured once.
            Item = item;
        }

        public PercentualImunidadeNaoIncidencia()
        {
            //Construtor default para Framework Entity
            GerarEventoCriacaoEntidade(this);
        }
    }
}
