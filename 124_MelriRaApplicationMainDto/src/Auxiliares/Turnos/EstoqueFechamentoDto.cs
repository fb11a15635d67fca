/*
 * Closing-stock line for a product or service: a reference, a description and a decimal balance,
 * plus a null-object subtype with empty strings and zero balance. KnownType registers the subtype
 * so data-contract serialization accepts it in place of the base type.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Turnos
{
    [KnownType(typeof(EstoqueFechamentoDtoNull))]
    public class EstoqueFechamentoDto : EntityDto
    {
        /// <summary>
        /// Both strings start empty and their setters throw ArgumentNullException on null, so the
        /// getters return non-null values.
        /// </summary>
        string produtoServicoReferencia = string.Empty;
        public virtual string ProdutoServicoReferencia { get => produtoServicoReferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Turnos.EstoqueFechamentoDto::ProdutoServicoReferencia()' is null."); set => produtoServicoReferencia = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Turnos.EstoqueFechamentoDto::ProdutoServicoReferencia()' to null."); }
        string descricao = string.Empty;
        public virtual string Descricao { get => descricao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Turnos.EstoqueFechamentoDto::Descricao()' is null."); set => descricao = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.Turnos.EstoqueFechamentoDto::Descricao()' to null."); }
        public virtual decimal QuantidadeSaldo { get; set; }
    }

    /// <summary>
    /// Overrides only getters, so assignments on an instance still reach the base backing fields,
    /// yet reads keep returning empty strings and zero.
    /// </summary>
    public class EstoqueFechamentoDtoNull : EstoqueFechamentoDto
    {
        public override string ProdutoServicoReferencia => string.Empty;
        public override string Descricao => string.Empty;
        public override decimal QuantidadeSaldo => decimal.Zero;
    }
}
