/*
 * Pairs a menu's reference and description with its position in an ordering; both strings are
 * null-guarded and start empty.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    public class ItemOrdemMenuRapidoDto
    {
        /// <summary>
        /// Ordem is not checked, so duplicate or negative positions are kept as given.
        /// </summary>
        public int Ordem { get; set; }
        /// <summary>
        /// Setting null throws ArgumentNullException. Reading throws InvalidOperationException only
        /// if the field is null, which the empty-string defaults below prevent for a new instance.
        /// </summary>
        public string MenuReferencia { get { return _menuReferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemOrdemMenuRapidoDto::MenuReferencia()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemOrdemMenuRapidoDto::MenuReferencia()' to null."); _menuReferencia = value; } }
        public string MenuDescricao { get { return _menuDescricao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemOrdemMenuRapidoDto::MenuDescricao()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemOrdemMenuRapidoDto::MenuDescricao()' to null."); _menuDescricao = value; } }
        private string _menuReferencia = string.Empty;
        private string _menuDescricao = string.Empty;
    }
}
