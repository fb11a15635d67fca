using TalriBex.Framework.Helpers;
using TalriBex.Framework.Systems.Enums;
using TalriBex.Framework.Systems.Interfaces;
using TalriBex.Framework.Systems.Interfaces.Views;
using TalriBex.Module.Util;
using System.Windows;

namespace TalriBex.Module.Models.Configuracao
{
    /// <summary>
    /// Configuration tab for the XML invoice and receipt folders and the product import options,
    /// shown only when the selected source system is SICina.
    /// </summary>
    public class ConfiguracaoArquivos : TabItem, IConfiguracaoArquivos
    {
        public ConfiguracaoArquivos(string tituloTabItem, string subTituloTabItem)
            : base(tituloTabItem, subTituloTabItem)
        {
        }

        #region Campos

        private TipoSistema _tipoSistema;

        #endregion

        #region Métodos

        protected void SetarSistema(ISistema sistema)
        {
            // The system description is mapped back to a TipoSistema value, so visibility follows
            // the enum and not the display text.
            _tipoSistema = sistema.Descricao.GetEnumFromDescription<TipoSistema>();
            // IsVisibility is computed from _tipoSistema and has no setter, so the view learns of
            // the change only through this notification.
            RaisePropertyChanged(() => IsVisibility);
        }

        #endregion

        /// <summary>
        /// Armazena o caminho onde os XML's das notas de compra serão salvos.
        /// </summary>
        public string CaminhoArquivosNotasDeCompra
        {
            get { return GetProperty(() => CaminhoArquivosNotasDeCompra); }
            set { SetProperty(() => CaminhoArquivosNotasDeCompra, value); }
        }

        /// <summary>
        /// Armazena o caminho onde os XML's das notas fiscais eletrônicas de entrada serão salvos.
        /// </summary>
        public string CaminhoArquivosNfeEntrada
        {
            get { return GetProperty(() => CaminhoArquivosNfeEntrada); }
            set { SetProperty(() => CaminhoArquivosNfeEntrada, value); }
        }

        /// <summary>
        /// Armazena o caminho onde os XML's das notas fiscais eletrônicas de saída serão salvos.
        /// </summary>
        public string CaminhoArquivosNfeSaida
        {
            get { return GetProperty(() => CaminhoArquivosNfeSaida); }
            set { SetProperty(() => CaminhoArquivosNfeSaida, value); }
        }

        /// <summary>
        /// Armazena o caminho onde os XML's das notas fiscais eletrônicas de consumidor serão salvos.
        /// </summary>
        public string CaminhoArquivosNfce
        {
            get { return GetProperty(() => CaminhoArquivosNfce); }
            set { SetProperty(() => CaminhoArquivosNfce, value); }
        }

        /// <summary>
        /// Armazena o caminho onde os XML's dos cupons fiscais eletrônicos serão salvos.
        /// </summary>
        public string CaminhoArquivosCfe
        {
            get { return GetProperty(() => CaminhoArquivosCfe); }
            set { SetProperty(() => CaminhoArquivosCfe, value); }
        }

        /// <summary>
        /// Armazena se deseja ou não, durante a inserção de produtos, atribuir ao preço de custo o valor da última compra
        /// </summary>
        public bool UtilizarPrecoUltimaCompraNoPrecoDeCusto
        {
            get { return GetProperty(() => UtilizarPrecoUltimaCompraNoPrecoDeCusto); }
            set { SetProperty(() => UtilizarPrecoUltimaCompraNoPrecoDeCusto, value); }
        }

        /// <summary>
        /// Armazena se deseja ou não utilizar o código de barras como identificador do produto
        /// </summary>
        public bool UtilizarCodigoDeBarrasComoIdentificador
        {
            get { return GetProperty(() => UtilizarCodigoDeBarrasComoIdentificador); }
            set { SetProperty(() => UtilizarCodigoDeBarrasComoIdentificador, value); }
        }

        /// <summary>
        /// Armazena se algum caminho foi informado
        /// </summary>
        private bool ValidarCaminho
        {
            get
            {
                // At least one folder is enough: any single non-empty path makes the tab valid,
                // and all five empty makes it invalid.
                return CaminhoArquivosNotasDeCompra.IsNotNullOrEmpty() ||
                       CaminhoArquivosNfeEntrada.IsNotNullOrEmpty() ||
                       CaminhoArquivosNfeSaida.IsNotNullOrEmpty() ||
                       CaminhoArquivosNfce.IsNotNullOrEmpty() ||
                       CaminhoArquivosCfe.IsNotNullOrEmpty();
            }
        }

        /// <summary>
        /// Armazena uma propriedade que verifica se esta TabItem possui alguma configuração inválida
        /// </summary>
        public override bool IsValid
        {
            // Only the folders count toward validity; the two product import options never block
            // the tab.
            get { return ValidarCaminho; }
        }

        /// <summary>
        /// Armazena se está TabItem deve aparecer ou não na interface do usuário
        /// </summary>
        public override Visibility IsVisibility
        {
            get
            {
                // Only SICina shows this tab; every other system, including the enum default
                // before SetarSistema runs, collapses it.
                if (_tipoSistema == TipoSistema.SICina)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }
    }
}
