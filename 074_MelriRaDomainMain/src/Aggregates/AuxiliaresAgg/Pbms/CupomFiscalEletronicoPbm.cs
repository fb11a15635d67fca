/*
 * Fiscal document subtype adding an access key; Tipo converts the CupomFiscalEletronico enum value
 * to TipoMovimentacao by its integer and returns its RetornarDescricao text.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms
{
    public class CupomFiscalEletronicoPbm : DocumentoFiscalPbm
    {
        public virtual string ChaveAcesso { get; protected set; }
        public override string Tipo => ((TipoMovimentacao)(int)DocumentoFiscalPbmEnum.CupomFiscalEletronico).RetornarDescricao();
    }
}
