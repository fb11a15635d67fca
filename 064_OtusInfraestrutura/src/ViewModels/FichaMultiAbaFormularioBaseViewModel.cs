/*
 * Base for one tab of a multi-tab form. Subclasses supply title, description and shortcut text,
 * and the form, pending items and validity are settable.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    /// <summary>
    /// View model para ser usado na ficha multi aba
    /// </summary>
    public abstract class FichaMultiAbaFormularioBaseViewModel: BindableBase, IDisposable
    {
        public abstract string Titulo { get; }

        public abstract string Descricao { get; }

        public abstract string DescricaoAtalho { get; }

        public IFormulario Formulario
        {
            get { return GetProperty(() => Formulario); }
            set { SetProperty(() => Formulario, value); }
        }

        public virtual string[] Pendencies { get; set; }
        public virtual bool Valido { get; set; }

        public virtual void Dispose()
        {
            // Forces a full garbage collection and waits for pending finalizers, so each call
            // blocks until they have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
