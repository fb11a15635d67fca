using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual
{
    /// <summary>
    /// An ICMS tax situation code (CST) of the normal regime.
    /// </summary>
    [KnownType(typeof(CSTICMSDtoNull))]
    public class CSTICMSDto : SituacaoTributariaDto
    {
    }
}
