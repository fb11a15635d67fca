/*
 * Null-object form of the predominant product: each member returns an empty string, the
 * ProdutosPerigosos type, or an empty load-lot object.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using NullGuard;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class ProdutoPredominanteDtoNull : ProdutoPredominanteDto
    {
        public override TipoCargaEnum TipoCarga => TipoCargaEnum.ProdutosPerigosos;
        public override string Descricao => string.Empty;
        public override string Ean => string.Empty;
        public override string Ncm => string.Empty;
        /// <summary>
        /// Builds a new CargaLotacaoDtoNull on every read, so two reads return different objects
        /// and reference comparisons between them fail.
        /// </summary>
        public override CargaLotacaoDto CargaLotacao => new CargaLotacaoDtoNull();
    }
}
