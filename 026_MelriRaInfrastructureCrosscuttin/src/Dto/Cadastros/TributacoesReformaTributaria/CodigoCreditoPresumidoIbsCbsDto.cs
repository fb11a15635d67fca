using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria
{
    /// <summary>
    /// A presumed credit code of the IBS/CBS (cCredPres), by its code and description.
    /// </summary>
    [KnownType(typeof(CodigoCreditoPresumidoIbsCbsDtoNull))]
    public class CodigoCreditoPresumidoIbsCbsDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
