/*
 * Holds GrupoDescricao, Descricao, CodigoContabil and a ProdutosServicos sequence of
 * ProdutoServicoEmpresaDto over EntityDto, with null-guarded setters and empty starting values.
 * ToText joins the two descriptions into one label. SubGrupoDtoNull pins most getters to empty
 * values but keeps a working ProdutosServicos backed by its own field.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Cadastros.Grupos
{
    [KnownType(typeof(SubGrupoDtoNull))]
    public class SubGrupoDto : EntityDto
    {
        private string _grupoDescricao = string.Empty;
        private string _descricao = string.Empty;
        private string _codigoContabil = string.Empty;
        private IEnumerable<ProdutoServicoEmpresaDto> _produtosServicos = new List<ProdutoServicoEmpresaDtoNull>();

        /// <summary>
        /// This is a separate string, not linked to any GrupoDto object. ToText reads it.
        /// </summary>
        public virtual string GrupoDescricao
        {
            get { return _grupoDescricao; }
            set { Guard.ArgumentNotNull(value,"value"); _grupoDescricao = value; }
        }

        public virtual string Descricao
        {
            get { return _descricao; }
            set { Guard.ArgumentNotNull(value,"value"); _descricao = value; }
        }

        public virtual string CodigoContabil
        {
            get { return _codigoContabil; }
            set { Guard.ArgumentNotNull(value,"value"); _codigoContabil = value; }
        }

        public virtual IEnumerable<ProdutoServicoEmpresaDto> ProdutosServicos
        {
            get { return _produtosServicos; }
            set { Guard.ArgumentNotNull(value,"value"); _produtosServicos = value; }
        }

        public override string ToText
        {
            // Example: GrupoDescricao "Bebidas" and Descricao "Sucos" give "Grupo: Bebidas
            // Subgrupo: Sucos". Empty parts leave blanks in place.
            get { return String.Format("Grupo: {0} Subgrupo: {1}",GrupoDescricao,Descricao); }
        }
    }

    public class SubGrupoDtoNull : SubGrupoDto
    {
        /// <summary>
        /// This private field is separate from the base class's _produtosServicos. Values assigned
        /// to a SubGrupoDtoNull land here, and the base field stays at its default.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresaDto> _produtosServicos = new List<ProdutoServicoEmpresaDtoNull>();

        public override string GrupoDescricao
        {
            get { return string.Empty; }
        }

        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override string CodigoContabil
        {
            get { return string.Empty; }
        }

        public override IEnumerable<ProdutoServicoEmpresaDto> ProdutosServicos
        {
            get { return _produtosServicos; }
            set { Guard.ArgumentNotNull(value,"value"); _produtosServicos = value; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override TimeSpan Versao
        {
            get { return TimeSpan.Zero; }
        }

        public override string ToText
        {
            // Returns empty instead of the base format, so a null subgroup yields nothing rather
            // than "Grupo:  Subgrupo: ".
            get { return string.Empty; }
        }
    }
}
