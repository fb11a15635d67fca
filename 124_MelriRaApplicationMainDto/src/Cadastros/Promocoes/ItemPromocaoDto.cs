/*
 * One product or service in a promotion, holding its codes, description, regular price and
 * promotional price.
 */
using MelriRa.Application.Main.Dto;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Promocoes
{
    [KnownType(typeof(ItemPromocaoDtoNull))]
    public class ItemPromocaoDto
    {
        public virtual string IdProdutoServico { get; set; } = string.Empty;
        public virtual string CodigoInterno { get; set; } = string.Empty;
        public virtual string CodigoBarras { get; set; } = string.Empty;
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual decimal Preco { get; set; }
        /// <summary>
        /// PrecoReferencia is a plain, non-virtual string, so the null subclass cannot fix its
        /// value.
        /// </summary>
        public string PrecoReferencia { get; set; } = string.Empty;
        public virtual decimal PrecoPromocional { get; set; }
    }
}
