using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal
{
    /// <summary>
    /// An ISS tax situation (normal, exempt, withheld, substitute), by its code.
    /// </summary>
    [KnownType(typeof(CSTISSDtoNull))]
    public class CSTISSDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual bool IsNormal { get; set; }
        public virtual bool IsIsento { get; set; }
        public virtual bool IsRetido { get; set; }
        public virtual bool IsSubstituto { get; set; }
    }
}
