/*
 * Abstract base for the combo's document-type options, each exposing a fixed code and display
 * text.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class DocumentoFiscalReferenciadoViewModel : BindableBase, IDisposable
    {
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }

        /// <summary>
        /// Does nothing here. The combo's Dispose calls it on every option.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
