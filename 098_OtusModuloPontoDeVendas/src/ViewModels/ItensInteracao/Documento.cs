/*
 * Generic base for numbered view-model documents that carry a delete command and are built
 * fluently. Criar makes an empty T, ComNumero and ComCommand set values on that same instance and
 * return it as T, and each subclass's Build copies the collected values into a fresh instance.
 */
using DevExpress.Mvvm;
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public abstract class Documento<T> : BindableBase where T : Documento<T>, new()
    {
        #region Propriedade

        public long Numero { get; protected set; }

        public ICommand DelCommand { get; protected set; }

        #endregion

        #region Construtores

        protected Documento() { }
        protected Documento(long numero, ICommand command)
        {
            Numero = numero;
            DelCommand = command;
        }

        #endregion

        #region Metodos Estaticos

        public static T Criar() => new T();

        #endregion

        #region Fluent

        public T ComNumero(long numero)
        {
            Numero = numero;
            // The self-referencing constraint makes each subclass pass itself as T, so this cast
            // yields the same instance.
            return this as T;
        }

        public T ComCommand(ICommand command)
        {
            DelCommand = command;
            return this as T;
        }

        #endregion

        #region Metodos Lógicos

        public abstract T Build();

        #endregion
    }
}
