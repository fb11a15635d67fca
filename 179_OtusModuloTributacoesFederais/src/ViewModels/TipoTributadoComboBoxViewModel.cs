/*
 * Builds a two-item list, Percentual first and Unidade last, then picks the position from
 * valorUnidade.
 */
namespace Otus.Modulo.TributacoesFederais.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class TipoTributadoComboBoxViewModel : Lista<TipoTributado>
    {
        public TipoTributadoComboBoxViewModel(decimal valorUnidade)
        {
            Adicionar(new Percentual());
            Adicionar(new Unidade());

            // The Adicionar order matters here: a value such as 0.5 calls PosicionarNoUltimo
            // (Unidade), while zero or a negative value calls PosicionarNoPrimeiro (Percentual).
            if (valorUnidade > 0)
                PosicionarNoUltimo();
            else
                PosicionarNoPrimeiro();
        }
    }
}
