using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI
{
    /// <summary>
    /// A legal framing code of the IPI (cEnq), by its code and description.
    /// </summary>
    [KnownType(typeof(CodigoEnquadramentoIPIDtoNull))]
    public class CodigoEnquadramentoIPIDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
