/*
 * Holds one listing variation with its grid row and column, price, stock, image and remote ids.
 * Changing price, stock, image URL or measurement row refreshes the validity and colour properties
 * and raises Alterou, while setting IdItemMercadoLivre refreshes SituacaoEnvio.
 */
using DevExpress.Mvvm;
using System;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels.Variacoes
{
    public class VariacaoMercadoLivreViewModel : BindableBase
    {
        /// <summary>
        /// ARGB colour strings that CorPreco and CorQuantidade return for valid and invalid values.
        /// </summary>
        private const string CorNormal = "#FF333333";
        private const string CorAlerta = "#FFC62828";

        public event EventHandler Alterou;

        public string Id { get; set; } = string.Empty;
        public string Nome { get; set; } = string.Empty;
        public string Linha { get => GetProperty(() => Linha); set => SetProperty(() => Linha, value); }
        public string Coluna { get => GetProperty(() => Coluna); set => SetProperty(() => Coluna, value); }

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "Preço não pode ser igual a zero.")]
        public decimal Preco
        {
            get => GetProperty(() => Preco);
            // The third argument runs AoAlterar only when the price actually changes, so assigning
            // the same value raises nothing.
            set => SetProperty(() => Preco, value, AoAlterar);
        }

        public decimal QuantidadeDisponivel
        {
            get => GetProperty(() => QuantidadeDisponivel);
            set => SetProperty(() => QuantidadeDisponivel, value, AoAlterar);
        }

        public string UrlImagem
        {
            get => GetProperty(() => UrlImagem);
            set => SetProperty(() => UrlImagem, value, AoAlterar);
        }

        /// <summary>
        /// IdImagem and the remote variation id below notify their bindings but do not raise
        /// Alterou.
        /// </summary>
        public string IdImagem { get => GetProperty(() => IdImagem); set => SetProperty(() => IdImagem, value); }

        public long IdVariacaoMercadoLivre
        {
            get => GetProperty(() => IdVariacaoMercadoLivre);
            set => SetProperty(() => IdVariacaoMercadoLivre, value);
        }

        /// <summary>
        /// These plain properties raise no change notification.
        /// </summary>
        public string Sku { get; set; } = string.Empty;
        public string CodigoBarras { get; set; } = string.Empty;
        public string IdItemMercadoLivre
        {
            get => GetProperty(() => IdItemMercadoLivre);
            // SituacaoEnvio is computed from this id, so its change is announced here.
            set => SetProperty(() => IdItemMercadoLivre, value, () => RaisePropertyChanged(() => SituacaoEnvio));
        }
        public string Permalink { get; set; } = string.Empty;


        public ValorVariacaoViewModel MapeamentoLinha { get => GetProperty(() => MapeamentoLinha); set => SetProperty(() => MapeamentoLinha, value); }
        public ValorVariacaoViewModel MapeamentoColuna { get => GetProperty(() => MapeamentoColuna); set => SetProperty(() => MapeamentoColuna, value); }

        public string LinhaTabelaMedidasId
        {
            get => GetProperty(() => LinhaTabelaMedidasId);
            set => SetProperty(() => LinhaTabelaMedidasId, value, AoAlterar);
        }

        /// <summary>
        /// Example: Preco 0 gives PrecoValido false and CorPreco CorAlerta, while Preco 10.5 gives
        /// CorNormal; QuantidadeDisponivel drives CorQuantidade the same way.
        /// </summary>
        public bool PrecoValido => Preco > 0;
        public bool QuantidadeValida => QuantidadeDisponivel > 0;
        public string CorPreco => PrecoValido ? CorNormal : CorAlerta;
        public string CorQuantidade => QuantidadeValida ? CorNormal : CorAlerta;
        /// <summary>
        /// A null or empty id shows "Não enviada"; otherwise the id itself is shown.
        /// </summary>
        public string SituacaoEnvio => string.IsNullOrEmpty(IdItemMercadoLivre) ? "Não enviada" : IdItemMercadoLivre;

        /// <summary>
        /// The computed properties have no storage of their own, so their bindings are told to
        /// re-read them before the listeners of Alterou are called.
        /// </summary>
        private void AoAlterar()
        {
            RaisePropertiesChanged(() => CorPreco, () => CorQuantidade, () => PrecoValido, () => QuantidadeValida);
            Alterou?.Invoke(this, EventArgs.Empty);
        }
    }
}
