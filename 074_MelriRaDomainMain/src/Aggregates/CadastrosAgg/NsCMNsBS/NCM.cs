/*
 * Holds one goods-classification tax entry that adds a state rate and an optional two-digit tax
 * exception to the shared rates. The federal estimate picks the import or the national rate from
 * the goods origin found in Percentual. SetarItem must run first to fill that field. Without it,
 * the national rate is used. The estimated total is the federal value plus the state value.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using System.Runtime.Serialization;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS
{
    [DataContract]
    public class NCM :
        NCMNBS
    {
        #region Propriedades

        /// <summary>
        /// Both fields are filled only by the SetarItem overloads and stay null until one of them
        /// runs.
        /// </summary>
        protected IPercentual Percentual;
        protected IPercentualReformaTributaria PercentualReformaTributaria;

        [DataMember]
        public virtual int ExcecaoFiscal { get; set; }

        [DataMember]
        public virtual decimal AliquotaEstadual { get; set; }

        /// <summary>
        /// Gives the exception as two digits, so 5 becomes "05". Zero gives an empty string, so
        /// that column is left blank in ToArquivo.
        /// </summary>
        private string Rcpr
        {
            get
            {
                if (ExcecaoFiscal != 0)
                    return string.Format("{0:00}", ExcecaoFiscal);

                return string.Empty;
            }
        }

        public override decimal ValorFederal
        {
            get
            {
                // With no Percentual, or a non-foreign origin, the national rate applies. Only a
                // foreign origin selects AliquotaImportacao.
                var icms = Percentual != null && Percentual.OrigemMercadoria.Is<IOrigemEstrangeira>()
                    ? AliquotaImportacao
                    : AliquotaNacional;

                return ObterValorConsumidorFinal(CalculoService.CalcularValorImposto(Total, icms));
            }
        }

        public virtual decimal ValorEstadual { get => ObterValorConsumidorFinal(CalculoService.CalcularValorImposto(Total, AliquotaEstadual)); }
        public override decimal ValorAproximadoImpostos { get => ValorFederal + ValorEstadual; }

        #endregion

        public override string ToArquivo()
        {
            return string.Format("{0};{1};0;{2};{3};{4};{5};0.00;;;{6};;{7}",
               Codigo,
               Rcpr,
               Descricao,
               AliquotaNacional,
               AliquotaImportacao,
               AliquotaEstadual,
               Chave,
               Fonte);
        }

        public override void SetarItem(IItemNcmNbs item)
        {
            // The base call runs first so the shared item data is in place before the percentages
            // are copied.
            base.SetarItem(item);
            Percentual = item.Percentual;
            PercentualReformaTributaria = item.PercentualReformaTributaria;
        }

        public override void SetarItem(MovimentacoesAgg.Itens.IItem item)
        {
            base.SetarItem(item);
            // If the item cannot be converted to an auxiliary-document product item, both
            // percentages become null. ValorFederal then falls back to the national rate.
            Percentual = item.To<MovimentacoesAgg.Itens.IItemDocumentoAuxiliarProduto>()?.Percentual;
            PercentualReformaTributaria = item.To<MovimentacoesAgg.Itens.IItemDocumentoAuxiliarProduto>()?.PercentualReformaTributaria;
        }

        public NCM()
        {
            ExcecaoFiscal = 0;
        }
    }
}
