using System;
using System.ComponentModel;
using DevExpress.Mvvm;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Bindable object that validates its own properties through their ValidationAttributes
    /// (ValidationProvider) and reports the result to WPF bindings through IDataErrorInfo.
    /// </summary>
    [Serializable]
    public abstract class Validation : BindableBase, IDataErrorInfo
    {
        [NonSerialized]
        private ValidationProvider _validacao;

        private ValidationProvider Validacao => _validacao ?? (_validacao = new ValidationProvider(this));

        /// <summary>
        /// The messages of the property's failing attributes, one per line; empty when it passes.
        /// </summary>
        public virtual string this[string columnName] => Validacao.Obter(columnName);

        /// <summary>
        /// The messages of every failing attribute, one per line.
        /// </summary>
        public virtual string Error => Validacao.Erro;

        /// <summary>
        /// True when no attribute on any property fails.
        /// </summary>
        public virtual bool Valid => Validacao.Valido;
    }
}
