/*
 * Describes a stock quantity tied to a physical stock and a product, with a report text, and pairs
 * it with a null-object subtype. The subtype overrides the getters to return empty strings or a
 * new EstoqueDtoNull, so code can read a placeholder's properties without null checks. The
 * KnownType attribute lets DataContract serialization carry that subtype wherever the base type is
 * declared.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Industrias.EstoquesFisico
{
    [KnownType(typeof(EstoqueFisicoQuantidadeDtoNull))]
    public class EstoqueFisicoQuantidadeDto : EntityBaseDto
    {
        public virtual String EstoqueFisicoReferencia
        {
            get
            {
                return _EstoqueFisicoReferencia;
            }
            set
            {
                _EstoqueFisicoReferencia = value;
            }
        }
        private String _EstoqueFisicoReferencia = String.Empty;

        public virtual String EstoqueFisicoDescricao
        {
            get
            {
                return _EstoqueFisicoDescricao;
            }
            set
            {
                _EstoqueFisicoDescricao = value;
            }
        }
        private String _EstoqueFisicoDescricao = String.Empty;

        public virtual String ProdutoReferencia
        {
            get
            {
                return _ProdutoReferencia;
            }
            set
            {
                _ProdutoReferencia = value;
            }
        }
        private String _ProdutoReferencia = String.Empty;

        public virtual EstoqueDto Estoque
        {
            get
            {
                return _Estoque;
            }
            set
            {
                _Estoque = value;
            }
        }
        private EstoqueDto _Estoque = new EstoqueDtoNull();

        public virtual String ToTextRelatorio
        {
            get
            {
                return _ToTextRelatorio;
            }
            set
            {
                _ToTextRelatorio = value;
            }
        }
        private String _ToTextRelatorio = String.Empty;
    }

    public class EstoqueFisicoQuantidadeDtoNull : EstoqueFisicoQuantidadeDto
    {
        /// <summary>
        /// Only getters are overridden, so the inherited setters still store into the base fields
        /// while reads keep returning empty; assigning to a placeholder has no visible effect.
        /// </summary>
        public override String EstoqueFisicoReferencia { get { return String.Empty; } }
        public override String EstoqueFisicoDescricao { get { return String.Empty; } }
        public override String ProdutoReferencia { get { return String.Empty; } }
        /// <summary>
        /// A new EstoqueDtoNull is built on each read, so two reads never give the same reference.
        /// </summary>
        public override EstoqueDto Estoque { get { return new EstoqueDtoNull(); } }
        public override String ToTextRelatorio { get { return String.Empty; } }
        public override String Id { get { return String.Empty; } }
        /// <summary>
        /// DataInclusao is an overriding auto-property with its own storage, so a value set here is
        /// kept and read back; it starts at DateTime.MinValue.
        /// </summary>
        public override DateTime DataInclusao { get; set; }
        public override String ToText { get { return String.Empty; } }
    }
}
