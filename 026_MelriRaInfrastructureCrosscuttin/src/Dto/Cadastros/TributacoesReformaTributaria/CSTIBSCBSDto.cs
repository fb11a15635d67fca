using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria
{
    /// <summary>
    /// An IBS/CBS tax situation code (CST).
    /// </summary>
    [KnownType(typeof(CSTIBSCBSDtoNull))]
    public class CSTIBSCBSDto : SituacaoTributariaReformaTributariaDto
    {
    }
}
