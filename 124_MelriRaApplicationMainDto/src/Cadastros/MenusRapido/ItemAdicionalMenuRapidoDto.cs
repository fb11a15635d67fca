/*
 * Describes one add-on item for a quick menu: the product reference, the on-screen text, a
 * position, a quantity range and the printer it goes to.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    public class ItemAdicionalMenuRapidoDto
    {
        /// <summary>
        /// Every string property here rejects null when set and throws InvalidOperationException if
        /// read while its field is null. Empty strings are accepted.
        /// </summary>
        public string ProdutoEmpresaReferencia { get { return _produtoEmpresaReferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto::ProdutoEmpresaReferencia()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto::ProdutoEmpresaReferencia()' to null."); _produtoEmpresaReferencia = value; } }
        public string DescricaoTela { get { return _descricaoTela ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto::DescricaoTela()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto::DescricaoTela()' to null."); _descricaoTela = value; } }
        /// <summary>
        /// Ordem is a plain int with no range check, so zero or negative values are kept as given.
        /// </summary>
        public int Ordem { get; set; }
        /// <summary>
        /// Neither quantity is checked against the other here, so an instance with QuantidadeMinima
        /// 3 and QuantidadeMaxima 1 is stored unchanged. Both default to 0.
        /// </summary>
        public decimal QuantidadeMinima { get; set; }
        public decimal QuantidadeMaxima { get; set; }
        /// <summary>
        /// The three printer strings are set and guarded independently, so nothing here ties a
        /// description to a path or a reference.
        /// </summary>
        public string ImpressoraDescricao { get { return _impressoraDescricao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto::ImpressoraDescricao()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto::ImpressoraDescricao()' to null."); _impressoraDescricao = value; } }
        public string ImpressoraCaminho { get { return _impressoraCaminho ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto::ImpressoraCaminho()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto::ImpressoraCaminho()' to null."); _impressoraCaminho = value; } }
        public string ImpressoraReferencia { get { return _impressoraReferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto::ImpressoraReferencia()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemAdicionalMenuRapidoDto::ImpressoraReferencia()' to null."); _impressoraReferencia = value; } }
        /// <summary>
        /// Each field starts as an empty string, so a freshly created item can be read without
        /// exceptions. Unlike the other DTOs in this folder, this class has no virtual members.
        /// </summary>
        private string _produtoEmpresaReferencia = string.Empty;
        private string _descricaoTela = string.Empty;
        private string _impressoraDescricao = string.Empty;
        private string _impressoraCaminho = string.Empty;
        private string _impressoraReferencia = string.Empty;
    }
}
