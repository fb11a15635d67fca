using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposProdutoANP
{
    /// <summary>
    /// A product of the ANP fuel table: its code, its name, whether it is biodiesel and whether the
    /// documents write its fuel origin.
    /// </summary>
    [KnownType(typeof(TipoProdutoANPDtoNull))]
    public class TipoProdutoANPDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual bool IsBiodiesel { get; set; }
        public virtual bool GerarOrigComb { get; set; }
    }
}
