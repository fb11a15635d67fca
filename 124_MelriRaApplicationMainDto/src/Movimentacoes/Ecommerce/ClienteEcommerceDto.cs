/*
 * Holds an online store's customer as flat text fields that each start empty, so on a new instance
 * an unset field reads as an empty string rather than null. The company fields (CNPJ, state
 * registration) and the personal ones (CPF, RG) sit side by side, and nothing here chooses between
 * them.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce
{
    /// <summary>
    /// The customer of an online store's order as the store sends it.
    /// </summary>
    public class ClienteEcommerceDto
    {
        public virtual string Nome { get; set; } = string.Empty;
        public virtual string Email { get; set; } = string.Empty;
        public virtual string RazaoSocial { get; set; } = string.Empty;
        public virtual string Responsavel { get; set; } = string.Empty;
        public virtual string InformacaoTributaria { get; set; } = string.Empty;
        public virtual string TipoCadastro { get; set; } = string.Empty;
        public virtual string Sexo { get; set; } = string.Empty;
        public virtual string Cnpj { get; set; } = string.Empty;
        public virtual string Ie { get; set; } = string.Empty;
        public virtual string Cpf { get; set; } = string.Empty;
        public virtual string Rg { get; set; } = string.Empty;
        /// <summary>
        /// The one field that is not text; when unset it is DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataNascimento { get; set; }
        public virtual string Celular { get; set; } = string.Empty;
        public virtual string Telefone { get; set; } = string.Empty;
    }
}
