/*
 * Carries a supplier's identifying, contact, state and tax-regime data for a quotation as settable
 * properties; text fields start empty rather than null.
 */
namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    using System;

    public class FornecedorCotacaoDto
    {
        public virtual string PessoaReferencia { get; set; } = string.Empty;

        public virtual string Nome { get; set; } = string.Empty;

        public virtual string Documento { get; set; } = string.Empty;

        public virtual string Email { get; set; } = string.Empty;

        public virtual string Telefone { get; set; } = string.Empty;

        public virtual string SiglaUf { get; set; } = string.Empty;

        public virtual int CodigoRegimeTributario { get; set; }

        /// <summary>
        /// Left unset, this stays DateTime.MinValue, just as CodigoRegimeTributario stays 0.
        /// </summary>
        public virtual DateTime DataUltimaCompra { get; set; }
    }
}
