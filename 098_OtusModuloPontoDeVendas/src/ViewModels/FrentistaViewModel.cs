using DevExpress.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class FrentistaViewModel : BindableBase
    {
        private const string _codigoTodos = "";
        private const string _descricaoTodos = "Todos";

        public FrentistaViewModel(string codigo, string nome)
        {
            Codigo = codigo;
            Nome = nome;
        }

        public string Codigo { get; set; }
        public string Nome { get; }

        public static FrentistaViewModel CriarTodos()
        {
            return new FrentistaViewModel(_codigoTodos, _descricaoTodos);
        }

        /// <summary>
        /// A null Codigo throws here.
        /// </summary>
        public bool IsTodos => Codigo.Equals(_codigoTodos);
    }
}
