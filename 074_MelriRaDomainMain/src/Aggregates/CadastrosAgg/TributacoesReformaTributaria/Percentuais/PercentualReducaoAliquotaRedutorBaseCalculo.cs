/*
 * Works out IBS and CBS for the group-210 classification from the item attached through SetarItem.
 * The rates and the progressive ICMS percentage are stored, while the base and both tax values are
 * recomputed on every read. The item's reform-tax base amount and PercentualBaseCalculo go to
 * CalculoService to get the base, and that base combined with each rate gives ValorIbs and
 * ValorCbs. Reads made before an item is set work from a zero amount.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public class PercentualReducaoAliquotaRedutorBaseCalculo : PercentualReformaTributaria, IGrupoIbsCbs210
    {
        #region Variáveis de Instância

        protected IItemDocumentoAuxiliar Item;

        #endregion

        #region Construtores

        public PercentualReducaoAliquotaRedutorBaseCalculo()
        { }

        #endregion

        #region Propriedades

        public virtual decimal AliquotaIbs { get; protected set; }

        public virtual decimal AliquotaCbs { get; protected set; }

        public virtual decimal PercentualIcmsProgressivo { get; protected set; }

        public virtual decimal ValorBaseCalculo
        {
            // A null Item counts as an amount of 0M instead of throwing, so the base is whatever
            // CalculoService returns for zero.
            get => CalculoService.CalcularBaseCalculoImposto((Item?.ValorParaCalculoBaseImpostoReformaTributaria ?? 0M), PercentualBaseCalculo);
        }

        /// <summary>
        /// Valor de Ibs é a conta: ValorBaseCalculo * AliquotaIbs
        /// </summary>
        public virtual decimal ValorIbs
        {
            get => CalculoService.CalcularValorImposto(ValorBaseCalculo, AliquotaIbs);
        }

        public virtual decimal ValorCbs
        {
            get => CalculoService.CalcularValorImposto(ValorBaseCalculo, AliquotaCbs);
        }

        public virtual decimal PercentualBaseCalculo => 100;

        #endregion

        #region Sobrescritas

        public override string ToString()
        {
            return string.Format("{0}", base.ToString());
        }

        #endregion

        #region Métodos Publicos

        public override void SetarItem(IItemDocumentoAuxiliar item)
        {
            base.SetarItem(item);
            // Stored after the base call so the computed properties read the same item the base
            // class received.
            Item = item;
        }

        #endregion
    }
}
