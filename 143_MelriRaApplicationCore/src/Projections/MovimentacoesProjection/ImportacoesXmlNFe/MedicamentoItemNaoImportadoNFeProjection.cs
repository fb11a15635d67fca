/*
 * Converts the medicine group of an NF-e item into a MedicamentoItemNaoImportadoNFe, and that
 * object into a DTO, reusing LoteItemNaoImportadoNFeProjection for the nested batch.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.K01;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class MedicamentoItemNaoImportadoNFeProjection
    {
        /// <summary>
        /// A null input gives a MedicamentoItemNaoImportadoNFeDtoNull. The nested Lote is projected
        /// with its own null-object rule, so a missing batch becomes a
        /// LoteItemNaoImportadoNFeDtoNull rather than null.
        /// </summary>
        public static MedicamentoItemNaoImportadoNFeDto ProjectedAsDto(this MedicamentoItemNaoImportadoNFe obj)
        {
            return obj != null ? new MedicamentoItemNaoImportadoNFeDto()
            {
                PrecoMaximoConsumidor = obj.PrecoMaximoConsumidor,
                CodigoProdutoAnvisa = obj.CodigoProdutoAnvisa.ToStringEmptyWhenNull(),
                Lote = obj.Lote.ProjectedAsDto()
            } 
            : new MedicamentoItemNaoImportadoNFeDtoNull() as MedicamentoItemNaoImportadoNFeDto;
        }
        
        /// <summary>
        /// Returns null for a null med. A batch is built only when nLote is non-empty; otherwise
        /// ComLote receives null even when dFab or dVal are present.
        /// </summary>
        public static MedicamentoItemNaoImportadoNFe Morfar(this med med)
        {
            return med != null ?
                MedicamentoItemNaoImportadoNFe.Criar()
                .ComCodigoProdutoAnvisa(med.cProdANVISA.IsEmptyUseNull())
                .ComPrecoMaximoConsumidor(med.vPMC)
                .ComLote(!string.IsNullOrEmpty(med.nLote) ?
                    LoteItemNaoImportadoNFe.Criar()
                    .ComNumero(med.nLote)
                    .ComDataFabricacao(med.dFab)
                    .ComDataValidade(med.dVal)
                    : null
                )
            : null;
         }

    }
}
