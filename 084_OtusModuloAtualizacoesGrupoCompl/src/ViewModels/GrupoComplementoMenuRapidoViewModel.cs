/*
 * Holds one row of the update screen: a quick-menu reference, one of its items, the complement
 * group reference and a loader flag the view can show while the row updates. Rows are made with a
 * fluent builder whose methods fill a scratch instance that Criar copies into the finished object.
 * ExecutarAtualizacao sends the row's values to the quick-menu service and, unless it runs as part
 * of a batch, reports success in a dialog.
 */
namespace Otus.Modulo.AtualizacoesGrupoComplementos.ViewModels
{
    using System.Windows;
    using System.Windows.Input;

    using DevExpress.Mvvm;

    using Otus.Infraestrutura.Models;

    using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class GrupoComplementoMenuRapidoViewModel : BindableBase
    {
        #region Propriedades

        public string MenuRapidoReferencia
        {
            get { return GetProperty(() => MenuRapidoReferencia); }
            set { SetProperty(() => MenuRapidoReferencia, value); }
        }

        public ItemMenuRapidoDto ItemMenuRapido
        {
            get { return GetProperty(() => ItemMenuRapido); }
            set { SetProperty(() => ItemMenuRapido, value); }
        }

        public string GrupoMenuRapidoReferencia
        {
            get { return GetProperty(() => GrupoMenuRapidoReferencia); }
            set { SetProperty(() => GrupoMenuRapidoReferencia, value); }
        }

        #endregion

        #region Comandos

        public ICommand ExecutarAtualizacaoCommand { get; set; }

        #endregion


        #region Construtor

        /// <summary>
        /// Used by Init as a scratch builder; instances made this way have a null
        /// ExecutarAtualizacaoCommand.
        /// </summary>
        public GrupoComplementoMenuRapidoViewModel() { }

        private GrupoComplementoMenuRapidoViewModel(string menuRapidoReferencia, ItemMenuRapidoDto itemMenuRapido, string grupoMenuRapidoReferencia)
        {
            MenuRapidoReferencia = menuRapidoReferencia;
            ItemMenuRapido = itemMenuRapido;
            GrupoMenuRapidoReferencia = grupoMenuRapidoReferencia;
            LoaderVisivel = Visibility.Collapsed;
            // The lambda lets the optional parameter take its default, so a command click is a
            // single-item update with its own dialog.
            ExecutarAtualizacaoCommand = new DelegateCommand(() => ExecutarAtualizacao());
        }

        public static GrupoComplementoMenuRapidoViewModel Init()
        {
            return new GrupoComplementoMenuRapidoViewModel();
        }

        public GrupoComplementoMenuRapidoViewModel ComMenuRapido(string menuRapidoReferencia)
        {
            MenuRapidoReferencia = menuRapidoReferencia;
            return this;
        }

        public GrupoComplementoMenuRapidoViewModel ComItemMenuRapido(ItemMenuRapidoDto itemMenuRapido)
        {
            ItemMenuRapido = itemMenuRapido;
            return this;
        }

        public GrupoComplementoMenuRapidoViewModel ComGrupoComplementoReferencia(string grupoMenuRapidoReferencia)
        {
            GrupoMenuRapidoReferencia = grupoMenuRapidoReferencia;
            return this;
        }

        /// <summary>
        /// Copies the three builder values into a new instance through the private constructor,
        /// which also hides the loader and creates the command.
        /// </summary>
        public GrupoComplementoMenuRapidoViewModel Criar()
        {
            return new GrupoComplementoMenuRapidoViewModel(MenuRapidoReferencia, ItemMenuRapido, GrupoMenuRapidoReferencia);
        }

        public void ExecutarAtualizacao(bool atualizacaoTodos = false)
        {
            LoaderVisivel = Visibility.Visible;

            try
            {
                DadosSistema.GetService().Canal<IMenuRapidoModuleService>(service => service.AtualizarGrupoComplemento(MenuRapidoReferencia, ItemMenuRapido.Id, GrupoMenuRapidoReferencia));

                if (!atualizacaoTodos)
                {
                    DialogoFactory.MostrarDialogoConfirma($"Item {ItemMenuRapido.DescricaoTela} atualizado com sucesso!");
                }

            }
            finally
            {
                // Runs even when the service call throws, so the loader is hidden again while the
                // exception still reaches the caller.
                LoaderVisivel = Visibility.Collapsed;
            }

           
        }

        public Visibility LoaderVisivel
        {
            get { return GetProperty(() => LoaderVisivel); }
            set { SetProperty(() => LoaderVisivel, value); }
        }

        #endregion
    }
}
