/*
 * Holds one service-classification tax entry that adds a municipal rate to the shared national and
 * import rates. Its federal and municipal estimates apply a rate to Total through CalculoService
 * and pass the result through ObterValorConsumidorFinal. ToArquivo writes the entry back as one
 * semicolon-separated line.
 */
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using System.Runtime.Serialization;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS
{
    [DataContract]
    public class NBS :
        NCMNBS
    {
        #region Propriedades

        [DataMember]
        public virtual decimal AliquotaMunicipal { get; set; }
        /// <summary>
        /// The import rate plays no part in this estimate; only AliquotaNacional is applied.
        /// </summary>
        public override decimal ValorFederal { get => ObterValorConsumidorFinal(CalculoService.CalcularValorImposto(Total, AliquotaNacional)); }
        public virtual decimal ValorMunicipal { get => ObterValorConsumidorFinal(CalculoService.CalcularValorImposto(Total, AliquotaMunicipal)); }
        public override decimal ValorAproximadoImpostos { get => ValorFederal + ValorMunicipal; }

        #endregion

        public override string ToArquivo()
        {
            // The third column is fixed at 1 here and at 0 in NCM.ToArquivo, so the two kinds of
            // entry can be told apart in the same line format.
            return string.Format("{0};;1;{1};{2};{3};0.00;{4};;;{5};;{6}",
                Codigo,
                Descricao,
                AliquotaNacional,
                AliquotaImportacao,
                AliquotaMunicipal,
                Chave,
                Fonte);
        }

        public NBS()
        {
            AliquotaMunicipal = 0;
        }
    }
}
