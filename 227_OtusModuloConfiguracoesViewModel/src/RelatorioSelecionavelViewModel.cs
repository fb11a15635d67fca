/*
 * Models a selectable report that owns a list of selectable templates and keeps the report flag
 * and the template flags consistent in both directions. Turning the report off clears every
 * template. Turning it on with no template chosen selects the template whose name sorts first. Any
 * template change sets the report to whether at least one template is still selected, and a shared
 * flag stops each update from echoing back.
 */
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class RelatorioSelecionavelViewModel : BindableBase
    {
        public RelatorioSelecionavelViewModel(string descricao, string chave, bool selecionado, IEnumerable<TemplateSelecionavelViewModel> templates = null)
        {
            Descricao = descricao;
            Chave = chave;
            // A null argument gives an empty collection, so Templates is never null.
            Templates = new ObservableCollection<TemplateSelecionavelViewModel>(
                templates == null ? new List<TemplateSelecionavelViewModel>() : templates.ToList());

            foreach (var template in Templates)
            {
                template.PropertyChanged += AoTrocarTemplate;
            }

            // The stored value starts false, so passing true with no template chosen runs
            // AoTrocarSelecionado, which selects the preferred template.
            Selecionado = selecionado || Templates.Any(x => x.Selecionado);
        }

        public string Descricao { get; }
        public string Chave { get; }
        public ObservableCollection<TemplateSelecionavelViewModel> Templates { get; }

        public int QuantidadeTemplates
        {
            get
            {
                return this.Templates.Count;
            }
        }

        public string DescricaoTemplates
        {
            get
            {
                return $"Templates ({this.Templates.Count})";
            }
        }

        public bool AlgumTemplateSelecionado
        {
            get
            {
                return this.Templates.Any(x => x.Selecionado);
            }
        }

        public bool Selecionado
        {
            get
            {
                return this.GetProperty(() => this.Selecionado);
            }
            set
            {
                this.SetProperty(() => this.Selecionado, value, this.AoTrocarSelecionado);
            }
        }

        /// <summary>
        /// True while one side is being updated from the other. Both handlers return early while it
        /// is set, which breaks the report-to-template-to-report loop.
        /// </summary>
        private bool _sincronizando;

        private void AoTrocarSelecionado()
        {
            if (this._sincronizando)
            {
                return;
            }

            // Without templates there is nothing to sync, and this also keeps
            // ObterTemplatePreferencial from calling First on an empty list.
            if (!this.Templates.Any())
            {
                return;
            }

            // The finally block clears the flag even after the return inside try.
            this._sincronizando = true;
            try
            {
                if (!this.Selecionado)
                {
                    foreach (var template in this.Templates)
                    {
                        template.Selecionado = false;
                    }

                    return;
                }

                // For example, with templates B and A and neither chosen, selecting the report
                // selects A, and any existing choices are kept.
                if (!this.Templates.Any(x => x.Selecionado))
                {
                    this.ObterTemplatePreferencial().Selecionado = true;
                }
            }
            finally
            {
                this._sincronizando = false;
            }
        }

        private void AoTrocarTemplate(object sender, PropertyChangedEventArgs e)
        {
            if (this._sincronizando)
            {
                return;
            }

            if (!e.PropertyName.Equals(nameof(TemplateSelecionavelViewModel.Selecionado)))
            {
                return;
            }

            this._sincronizando = true;
            try
            {
                // The report's own callback sees the flag and returns, so turning off the last
                // template deselects the report without touching the other templates.
                this.Selecionado = this.Templates.Any(x => x.Selecionado);
            }
            finally
            {
                this._sincronizando = false;
            }
        }

        private TemplateSelecionavelViewModel ObterTemplatePreferencial()
        {
            // Sorts by Nome with the default string comparer and takes the first entry.
            return this.Templates
                .OrderBy(x => x.Nome)
                .First();
        }
    }
}
