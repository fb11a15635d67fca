/*
 * An integer field with bounds. Valor starts at 0, while ValorMinimo and ValorMaximo come from the
 * constructor, all as bindable properties. Nothing here checks Valor against the bounds or the
 * bounds against each other.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class ValorInteiroLimitadoViewModel : TipoViewModelBase
    {
        #region Construtor

        public ValorInteiroLimitadoViewModel(TipoDto dto, int valorMinimo, int valorMaximo)
            : base(dto)
        {
            // Zero is set whatever the bounds are; with a minimum of 5, for example, the starting
            // Valor lies below ValorMinimo.
            Valor = 0;
            ValorMinimo = valorMinimo;
            ValorMaximo = valorMaximo;
        }

        #endregion Construtor

        public int Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public int ValorMinimo
        {
            get { return GetProperty(() => ValorMinimo); }
            set { SetProperty(() => ValorMinimo, value); }
        }

        public int ValorMaximo
        {
            get { return GetProperty(() => ValorMaximo); }
            set { SetProperty(() => ValorMaximo, value); }
        }
    }
}
