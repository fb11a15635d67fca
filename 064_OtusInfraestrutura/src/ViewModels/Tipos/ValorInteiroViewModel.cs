/*
 * A plain integer field type whose bindable Valor starts at 0. The DTO is only passed to the base
 * class, so no starting value is read from it.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class ValorInteiroViewModel : TipoViewModelBase
    {
        #region Construtor

        public ValorInteiroViewModel(TipoDto dto)
            : base(dto)
        {
            Valor = 0;
        }

        #endregion Construtor

        public int Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }
    }
}
