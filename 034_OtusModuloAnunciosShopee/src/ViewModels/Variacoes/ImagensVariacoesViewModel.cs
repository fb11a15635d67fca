/*
 * Holds the image chosen for one variation column and uploads it to Shopee. The select command
 * asks for a local image file, uploads it through the Shopee API service while a loader is shown,
 * and stores both the returned URL and an id derived from it. The remove command clears both
 * values, and each change is announced through ImagemAlterada.
 */
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using System;
using System.Windows.Input;

namespace Otus.Modulo.AnunciosShopee.ViewModels.Variacoes
{
    public class ImagensVariacoesViewModel : BindableBase
    {
        public event EventHandler ImagemAlterada;

        public ImagensVariacoesViewModel()
        {
            this.SelecionarImagemCommand = new DelegateCommand(ExecutarSelecionarImagem);
            this.RemoverImagemCommand = new DelegateCommand(ExecutarRemoverImagem);
        }

        #region Sets/Gets        

        public string UrlImagem
        {
            get { return this.GetProperty(() => this.UrlImagem); }
            set { this.SetProperty(() => this.UrlImagem, value); }
        }

        /// <summary>
        /// Raises ImagemAlterada on every assignment, changed or not. UrlImagem raises nothing of
        /// its own, so it is set before IdImagem and already holds the new value when the event
        /// fires.
        /// </summary>
        public string IdImagem
        {
            get { return this.GetProperty(() => this.IdImagem); }
            set
            {
                this.SetProperty(() => this.IdImagem, value);
                ImagemAlterada?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Coluna { get; set; } = string.Empty;

        public ICommand SelecionarImagemCommand { get; }
        public ICommand RemoverImagemCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// If the dialog is cancelled, nothing happens; otherwise the loader is hidden in the
        /// finally block even when the upload fails.
        /// </summary>
        private async void ExecutarSelecionarImagem()
        {
            var caixaSelecaoArquivo = new Microsoft.Win32.OpenFileDialog()
            {
                Multiselect = false,
                Filter = "Imagens|*.jpg;*.jpeg;*.png;*.webp;",
                Title = "Selecione uma imagem"
            };

            if (caixaSelecaoArquivo.ShowDialog() == true)
            {
                LoaderProcessoService.MostrarLoader("Enviando imagens...");

                try
                {
                    string urlimagem = await DadosSistema.GetShopeeApiService().CarregarImagemAsync(filePath: caixaSelecaoArquivo.FileName);

                    this.UrlImagem = urlimagem;
                    // The id is the returned URL with a fixed prefix removed; a URL that lacks
                    // that prefix is stored unchanged.
                    this.IdImagem = urlimagem.Replace("https://cf.shopee.com.br/file/", "");
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                }
            }
        }

        /// <summary>
        /// Both values become empty strings, and the IdImagem assignment fires ImagemAlterada once.
        /// </summary>
        private void ExecutarRemoverImagem()
        {
            this.UrlImagem = "";
            this.IdImagem = "";
        }

        #endregion
    }
}
