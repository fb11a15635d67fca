/*
 * Bindable row for one listing variation, holding its grid position, price, stock, image, SKU and
 * Shopee model id. Only Linha, Coluna, Preco and ModelIdShopee notify the view; the rest are plain
 * properties that start as empty strings or an empty sequence. Price edits are also announced
 * through PrecoAlterado.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.AnunciosShopee.ViewModels.Variacoes
{
    public class VariacoesViewModel : BindableBase
    {
        public event EventHandler PrecoAlterado;

        #region Sets/Gets

        public string Id { get; set; } = string.Empty;
        public string Nome { get; set; } = string.Empty;
        public IEnumerable<int> Variacao { get; set; } = Enumerable.Empty<int>();

        public string Linha
        {
            get { return this.GetProperty(() => this.Linha); }
            set { this.SetProperty(() => this.Linha, value); }
        }

        public string Coluna
        {
            get { return this.GetProperty(() => this.Coluna); }
            set { this.SetProperty(() => this.Coluna, value); }
        }

        /// <summary>
        /// Validation rejects a price of zero or below.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "Preço não pode ser igual a zero.")]
        public decimal Preco
        {
            get { return this.GetProperty(() => this.Preco); }
            set
            {
                // PrecoAlterado fires on every assignment, even when the price is unchanged.
                this.SetProperty(() => this.Preco, value);
                PrecoAlterado?.Invoke(this, EventArgs.Empty);
            }
        }

        public int QuantidadeDisponivel { get; set; }

        public string UrlImagem { get; set; } = string.Empty;
        public string IdImagem { get; set; } = string.Empty;

        public string Sku { get; set; } = string.Empty;

        public long ModelIdShopee
        {
            get { return this.GetProperty(() => this.ModelIdShopee); }
            set { this.SetProperty(() => this.ModelIdShopee, value); }
        }

        public string CodigoBarras { get; set; } = string.Empty;

        #endregion
    }
}
