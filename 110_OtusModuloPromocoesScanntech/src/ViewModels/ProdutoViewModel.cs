/*
 * Wraps one ProdutoDto for display in a promotion's product list. Removal is handed to a callback
 * supplied by the owner, which takes this wrapper out of its list.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using System;
using System.Windows.Input;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class ProdutoViewModel : BindableBase
    {
        /// <summary>
        /// The owner's callback; the product itself does not know which list holds it.
        /// </summary>
        private readonly Action<ProdutoViewModel> _remover;

        public ProdutoViewModel(ProdutoDto dto, Action<ProdutoViewModel> remover)
        {
            _remover = remover;

            Produto = dto;

            RemoverCommand = new DelegateCommand(Remover);
        }

        #region Métodos privados

        private void Remover()
        {
            // The callback receives this instance, so the owner can remove exactly this wrapper.
            _remover(this);
        }

        #endregion

        #region Propriedades

        public ProdutoDto Produto
        {
            get => GetProperty(() => Produto);
            set => SetProperty(() => Produto, value);
        }

        #endregion

        #region Implementação de comandos

        public ICommand RemoverCommand { get; set; }

        #endregion

        #region Métodos públicos

        public ProdutoDto ObterProduto()
        {
            return Produto;
        }

        #endregion
    }
}
