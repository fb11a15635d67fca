/*
 * Holds stored IBS and CBS rates and a progressive ICMS percentage, and computes taxes from the
 * document item bound through SetarItem. ValorBaseCalculo passes the item's reform-tax base amount
 * and a fixed 100 percent to CalculoService. ValorIbs and ValorCbs each pass that base with their
 * own rate. All three are recomputed on every read, so they follow the item's current amount.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.ComponentModel.DataAnnotations.Schema;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualAliquotaFixa : PercentualReformaTributaria, IGrupoIbsCbs220, IPercentualTributado, IPercentualReformaTributaria, IPercentualIcmsProgressivo, IPercentualReformaTributariaDigitado, IValorBaseCalculo, IPercentualEstornoCredito
    {
        /// <summary>
        /// Stays null until SetarItem runs; until then the base calculation receives zero as the
        /// amount instead of failing.
        /// </summary>
        protected IItemDocumentoAuxiliar Item;

        public virtual decimal AliquotaIbs { get; protected set; }
        public virtual decimal AliquotaCbs { get; protected set; }
        public virtual decimal PercentualIcmsProgressivo { get; protected set; }
        public virtual decimal ValorBaseCalculo => CalculoService.CalcularBaseCalculoImposto(Item?.ValorParaCalculoBaseImpostoReformaTributaria ?? decimal.Zero, PercentualBaseCalculo);
        public virtual decimal ValorIbs => CalculoService.CalcularValorImposto(ValorBaseCalculo, AliquotaIbs);
        public virtual decimal ValorCbs => CalculoService.CalcularValorImposto(ValorBaseCalculo, AliquotaCbs);
        public virtual decimal PercentualBaseCalculo => 100;

        public override string ToString()
        {
            return $"{base.ToString()}";
        }

        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            base.SetarItem(item);
            // Keeping this reference after the base call is what lets the computed properties see
            // the item; without it every derived value would be built from zero.
            Item = item;
        }

        public PercentualAliquotaFixa()
        {
            //Construtor default para Framework Entity
            GerarEventoCriacaoEntidade(this);
        }
    }
}
