/*
 * Represents one template that a report can offer. RelatorioSelecionavelViewModel listens to its
 * PropertyChanged to keep the report's selection in line.
 */
using DevExpress.Mvvm;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class TemplateSelecionavelViewModel : BindableBase
    {
        public TemplateSelecionavelViewModel(string nome, string chave, bool selecionado)
        {
            Nome = nome;
            Chave = chave;
            Selecionado = selecionado;
        }

        public string Nome { get; }
        public string Chave { get; }

        /// <summary>
        /// Changing this raises PropertyChanged with the name Selecionado, which is the only name
        /// the owning report reacts to.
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
    }
}
