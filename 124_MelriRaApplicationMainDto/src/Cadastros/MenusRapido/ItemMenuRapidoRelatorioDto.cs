/*
 * Shapes one quick-menu item for a report: its on-screen text, its report groups and the company
 * product it refers to. Every property is null-guarded and starts with an empty or null-object
 * value. PossuiGrupos is derived from the groups on each read.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    public class ItemMenuRapidoRelatorioDto
    {
        public virtual string DescricaoTela { get { return _descricaoTela ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoRelatorioDto::DescricaoTela()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoRelatorioDto::DescricaoTela()' to null."); _descricaoTela = value; } }
        /// <summary>
        /// Any sequence assigned here is kept by reference, and a null assignment throws
        /// ArgumentNullException.
        /// </summary>
        public virtual IEnumerable<GrupoMenuRapidoRelatorioDto> GruposMenuRapidoRelatorio { get { return _grupos ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoRelatorioDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoRelatorioDto::GruposMenuRapidoRelatorio()' is null."); } set { _ = value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.MenusRapido.GrupoMenuRapidoRelatorioDto> MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoRelatorioDto::GruposMenuRapidoRelatorio()' to null."); _grupos = value; } }
        /// <summary>
        /// Setting null throws ArgumentNullException, so a report line without a product keeps a
        /// null-object value instead.
        /// </summary>
        public virtual ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get { return _produtoServicoEmpresa ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoRelatorioDto::ProdutoServicoEmpresa()' is null."); } set { _ = (object)value ?? throw new System.ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto MelriRa.Application.Main.Dto.Cadastros.MenusRapido.ItemMenuRapidoRelatorioDto::ProdutoServicoEmpresa()' to null."); _produtoServicoEmpresa = value; } }
        /// <summary>
        /// Calls Any on every read, so it reflects the current GruposMenuRapidoRelatorio. It is
        /// false for the default empty sequence and true once a sequence with at least one group is
        /// assigned. A lazy sequence is enumerated again, up to its first element, each time.
        /// </summary>
        public bool PossuiGrupos => GruposMenuRapidoRelatorio.Any();

        private string _descricaoTela = string.Empty;
        private IEnumerable<GrupoMenuRapidoRelatorioDto> _grupos = Enumerable.Empty<GrupoMenuRapidoRelatorioDto>();
        /// <summary>
        /// The ProdutoServicoEmpresaDtoNull default lets ProdutoServicoEmpresa be read before any
        /// product is assigned.
        /// </summary>
        private ProdutoServicoEmpresaDto _produtoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
    }
}
