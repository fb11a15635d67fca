/*
 * Builder for a room grouping. Criar starts from an empty instance, and each Com method sets its
 * value on the receiver and then returns a new copy holding the receiver's current number and
 * description. For example, Criar().ComNumeroQuarto(3).ComDescricaoQuarto("A") ends with 3 and
 * "A".
 */
namespace Otus.Modulo.Hospedagens.ViewModels.MapaQuartos
{
    public class QuartosAgrupadosViewModel
    {
        private QuartosAgrupadosViewModel()
        {

        }

        private QuartosAgrupadosViewModel(int numero, string descricaoQuarto)
        {
            DescricaoQuarto = descricaoQuarto;
            Numero = numero;
        }
        protected QuartosAgrupadosViewModel Build()
        {
            return new QuartosAgrupadosViewModel(Numero, DescricaoQuarto);
        }

        public static QuartosAgrupadosViewModel Criar()
        {
            return new QuartosAgrupadosViewModel();
        }

        public string DescricaoQuarto { get; set; }

        public int Numero { get; set; }

        /// <summary>
        /// The receiver is modified as well, so anyone holding it sees the new number.
        /// </summary>
        public QuartosAgrupadosViewModel ComNumeroQuarto(int numero)
        {
            Numero = numero;
            return Build();
        }
        public QuartosAgrupadosViewModel ComDescricaoQuarto(string descricao)
        {
            DescricaoQuarto = descricao;
            return Build();
        }
    }
}
