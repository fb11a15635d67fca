using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosAtividade
{
    /// <summary>
    /// An activity code of a service, by its code and description.
    /// </summary>
    [KnownType(typeof(CodigoAtividadeDtoNull))]
    public class CodigoAtividadeDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
