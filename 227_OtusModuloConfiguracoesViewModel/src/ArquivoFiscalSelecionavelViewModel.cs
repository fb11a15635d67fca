/*
 * Holds one fiscal file entry for a selection list. The description and key are fixed at
 * construction, and only the selection flag can change and notify bound views.
 */
using DevExpress.Mvvm;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class ArquivoFiscalSelecionavelViewModel : BindableBase
    {
        #region Construtores

        public ArquivoFiscalSelecionavelViewModel(string descricao, string chave, bool selecionado)
        {
            Descricao = descricao;
            Chave = chave;
            Selecionado = selecionado;
        }

        #endregion

        #region Propriedades

        public string Descricao { get; }
        public string Chave { get; }

        /// <summary>
        /// Stored by BindableBase, whose SetProperty raises PropertyChanged only when the new value
        /// differs from the stored one.
        /// </summary>
        public bool Selecionado
        {
            get
            {
                return this.GetProperty(() => this.Selecionado);
            }
            set
            {
                this.SetProperty(() => this.Selecionado, value);
            }
        }

        #endregion
    }
}
