/*
 * Holds a Descricao string, plus a null-object subclass whose overrides return fixed empty values.
 * KnownType lets a data-contract serializer accept the subclass wherever the base type is
 * declared.
 */
using System.Runtime.Serialization;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
#nullable disable
    [KnownType(typeof(EntityDescricaoDtoNull))]
    public class EntityDescricaoDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
    }

    public class EntityDescricaoDtoNull : EntityDescricaoDto
    {
#pragma warning disable CS0114 // O membro oculta o membro herdado; falta uma substituição
        /// <summary>
        /// Only the getter is overridden, so the base setter is inherited: assigning Descricao on
        /// this object stores the value, but reads still return empty.
        /// </summary>
        public override string Descricao => string.Empty;
#pragma warning restore CS0114 // O membro oculta o membro herdado; falta uma substituição
        public override bool Ativo => false;
        public override TimeSpan Versao => TimeSpan.Zero;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override string ToText => string.Empty;
    }
}
