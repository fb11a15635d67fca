using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosFiscaisPrestacaoServico
{
    /// <summary>
    /// A fiscal code of a service provision (CFPS), by its code and description.
    /// </summary>
    [KnownType(typeof(CfpsDtoNull))]
    public class CfpsDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
