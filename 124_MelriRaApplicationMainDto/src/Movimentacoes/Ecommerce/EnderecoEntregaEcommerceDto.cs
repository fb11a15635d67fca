/*
 * Holds the delivery address of an online store's order as text fields that start empty, so a new
 * instance has no null field. The postal code and the street number are text too, so leading zeros
 * and letters are kept.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce
{
    /// <summary>
    /// Where an online store's order is delivered, as the store sends it.
    /// </summary>
    public class EnderecoEntregaEcommerceDto
    {
        public virtual string Cep { get; set; } = string.Empty;
        public virtual string Logradouro { get; set; } = string.Empty;
        public virtual string Numero { get; set; } = string.Empty;
        public virtual string Complemento { get; set; } = string.Empty;
        public virtual string Referencia { get; set; } = string.Empty;
        public virtual string Bairro { get; set; } = string.Empty;
        public virtual string Municipio { get; set; } = string.Empty;
        public virtual string Uf { get; set; } = string.Empty;
        public virtual string Nome { get; set; } = string.Empty;
        public virtual string Notas { get; set; } = string.Empty;
    }
}
