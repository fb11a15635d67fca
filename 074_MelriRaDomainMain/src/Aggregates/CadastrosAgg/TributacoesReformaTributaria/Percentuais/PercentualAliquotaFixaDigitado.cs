/*
 * Holds the IBS and CBS rates, the progressive ICMS percentage, the base amount and the IBS and
 * CBS values as stored figures for the group-220 classification. Each can be set only from this
 * class or a subclass. Nothing here computes them: unlike the reduction variant, the base and both
 * values are not derived from an item, so they keep whatever was set and are zero by default.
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
    public class PercentualAliquotaFixaDigitado : PercentualReformaTributaria, IGrupoIbsCbs220
    {
        #region Variáveis de Instância

        protected IItemDocumentoAuxiliarProduto Item;

        #endregion

        #region Construtores

        public PercentualAliquotaFixaDigitado()
        { }

        #endregion

        #region Propriedades

        public virtual decimal AliquotaIbs { get; protected set; }

        public virtual decimal AliquotaCbs { get; protected set; }

        public virtual decimal PercentualIcmsProgressivo { get; protected set; }

        public virtual decimal ValorBaseCalculo { get; protected set; }

        public virtual decimal ValorIbs { get; protected set; }

        public virtual decimal ValorCbs { get; protected set; }

        /// <summary>
        /// Fixed at 100 whatever the other values are, and there is no setter to change it.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => 100;

        #endregion
    }
}
