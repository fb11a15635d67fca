/*
 * Brand data-transfer object carrying a description and the company products linked to it, with a
 * null subclass for a missing brand. Its display text is the description. The null subclass fixes
 * the scalar reads but keeps a working product collection of its own.
 */
using NullGuard;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.Dto.Cadastros.Marcas
{
    [NullGuard(ValidationFlags.All)]
    [KnownType(typeof(MarcaDtoNull))]
    public class MarcaDto : EntityDto
    {
        private string _descricao = string.Empty;

        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        /// <summary>
        /// Starts empty, so enumerating the products of a new brand needs no null check.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresaDto> _produtosServicos = new List<ProdutoServicoEmpresaDtoNull>();

        public virtual IEnumerable<ProdutoServicoEmpresaDto> ProdutosServicos
        {
            get => _produtosServicos;
            set => _produtosServicos = value;
        }

        public override string ToText
        {
            get { return Descricao; }
        }
    }

    /// <summary>
    /// The null brand returns fixed Descricao, Id, Ativo, DataInclusao and Versao values.
    /// </summary>
    public class MarcaDtoNull : MarcaDto
    {
        /// <summary>
        /// This subclass has its own field, so the ProdutosServicos setter really does change what
        /// the null brand returns, unlike Descricao.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresaDto> _produtosServicos = new List<ProdutoServicoEmpresaDtoNull>();

        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override IEnumerable<ProdutoServicoEmpresaDto> ProdutosServicos
        {
            get => _produtosServicos;
            set => _produtosServicos = value;
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override System.DateTime DataInclusao
        {
            get { return System.DateTime.MinValue; }
        }

        public override System.TimeSpan Versao
        {
            get { return System.TimeSpan.Zero; }
        }
    }
}
