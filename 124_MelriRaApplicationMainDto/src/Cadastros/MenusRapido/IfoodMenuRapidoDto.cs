/*
 * Carries the channel flags and price table for a quick menu, plus a null-object subclass whose
 * three flags always read as false.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;

namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    [KnownType(typeof(IfoodMenuRapidoDtoNull))]
    public class IfoodMenuRapidoDto
    {
        /// <summary>
        /// Delivery starts true and the other two flags start false, so a new instance enables
        /// delivery only.
        /// </summary>
        public virtual bool Delivery { get; set; } = true;
        public virtual bool ConsumoInterno { get; set; }
        public virtual bool Retirada { get; set; }
        public virtual TabelaPrecoDto TabelaPreco { get { return _tabelaPreco ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto MelriRa.Application.Main.Dto.Cadastros.MenusRapido.IfoodMenuRapidoDto::TabelaPreco()' is null."); } set { _ = (object)value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.TabelasPreco.TabelaPrecoDto MelriRa.Application.Main.Dto.Cadastros.MenusRapido.IfoodMenuRapidoDto::TabelaPreco()' to null."); _tabelaPreco = value; } }
        /// <summary>
        /// Starting with TabelaPrecoDtoNull lets TabelaPreco be read without tripping its null
        /// guard.
        /// </summary>
        private TabelaPrecoDto _tabelaPreco = new TabelaPrecoDtoNull();
    }

    public class IfoodMenuRapidoDtoNull : IfoodMenuRapidoDto
    {
        /// <summary>
        /// Only the getters are overridden. Assigning these flags still runs the base setter, but
        /// reads keep returning false.
        /// </summary>
        public override bool Delivery => false;
        public override bool ConsumoInterno => false;
        public override bool Retirada => false;
    }
}
