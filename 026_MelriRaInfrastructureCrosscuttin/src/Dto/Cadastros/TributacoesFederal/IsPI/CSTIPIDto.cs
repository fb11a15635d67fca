using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI
{
    /// <summary>
    /// An IPI tax situation code (CST), with whether it is taxed or of the "others" kind.
    /// </summary>
    [KnownType(typeof(CSTIPIDtoNull))]
    public class CSTIPIDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual bool IsCSTIPITributado { get; set; }
        public virtual bool IsCSTIPIOutras { get; set; }
    }
}
