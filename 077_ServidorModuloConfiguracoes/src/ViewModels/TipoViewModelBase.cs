/*
 * Base for bindable type items; copies Titulo from the TipoDto at construction, so a null dto
 * throws there.
 */
namespace Servidor.Modulo.Configuracoes.ViewModels
{
    using DevExpress.Mvvm;

    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

    public abstract class TipoViewModelBase : BindableBase
    {
        protected TipoViewModelBase(TipoDto dto)
        {
            Titulo = dto.Titulo;
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }
    }
}
