/*
 * Stores a validity length and a Mes flag. The null subclass reads zero and false whatever is
 * assigned, because its overrides define only getters.
 */
using NullGuard;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(IntervaloValidadeDtoNull))]
    public class IntervaloValidadeDto
    {
        public virtual int TempoValidade { get; set; }
        public virtual bool Mes { get; set; }
    }

    public class IntervaloValidadeDtoNull : IntervaloValidadeDto
    {
        public override int TempoValidade { get { return 0; } }
        public override bool Mes { get { return false; } }
    }
}
