/*
 * Carries a menu's iFood service modes and price table, plus a null-object variant with every mode
 * off.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    [KnownType(typeof(IfoodDtoNull))]
    public class IfoodDto
    {
        /// <summary>
        /// Delivery starts enabled, while the other two modes start disabled.
        /// </summary>
        public virtual bool Delivery { get; set; } = true;
        public virtual bool ConsumoInterno { get; set; }
        public virtual bool Retirada { get; set; }

        [AllowNull]
        private TabelaPrecoDto tabelaPreco = new TabelaPrecoDtoNull();

        public virtual TabelaPrecoDto TabelaPreco
        {
            get { return tabelaPreco; }
            set { tabelaPreco = value; }
        }
    }

    /// <summary>
    /// Only the getters are overridden, so setting a flag still runs the base setter, but reading
    /// it always gives false.
    /// </summary>
    public class IfoodDtoNull : IfoodDto
    {
        public override bool Delivery => false;
        public override bool ConsumoInterno => false;
        public override bool Retirada => false;
    }
}
