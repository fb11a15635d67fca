/*
 * Fiscal document subtype holding an ECF sequence number and manufacturing number; Tipo converts
 * the CupomFiscal enum value to TipoMovimentacao by its integer and returns its RetornarDescricao
 * text.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms
{
    public class CupomFiscalPbm : DocumentoFiscalPbm
    {
        #region .. Properties ..
        public virtual int NumeroSequencialEcf { get; protected set; }
        public virtual string NumeroFabricacaoEcf { get; protected set; }
        #endregion .. Properties ..
        public override string Tipo => ((TipoMovimentacao)(int)DocumentoFiscalPbmEnum.CupomFiscal).RetornarDescricao();
    }
}
