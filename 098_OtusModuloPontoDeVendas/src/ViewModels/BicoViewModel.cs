using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class BicoViewModel : BindableBase
    {
        private const string _descricaoTodos = "Todos";

        private BicoViewModel(string numero)
        {
            NumeroBicoNoSoftware = -1;
            Numero = numero;
        }

        public BicoViewModel(int numero)
        {
            Numero = numero.ToStringLeftZero(2);
            NumeroBicoNoSoftware = numero;
        }

        public string Numero { get; set; }
        public int NumeroBicoNoSoftware { get; }

        public static BicoViewModel CriarTodos()
        {
            return new BicoViewModel(_descricaoTodos);
        }

        /// <summary>
        /// Recognized by text, so it depends on Numero not being reassigned.
        /// </summary>
        public bool IsTodos => Numero.Equals(_descricaoTodos);
    }
}
