/*
 * A settings tab that holds one database path and reports its errors through IDataErrorInfo.
 * SetarSistema turns the system description into a TipoSistema, which decides whether the tab is
 * shown. The indexer writes Error, and IsValid reads it, so validity reflects only the most recent
 * column query.
 */
using DevExpress.Mvvm;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Systems.Enums;
using TalriBex.Framework.Systems.Interfaces;
using TalriBex.Framework.Systems.Interfaces.Views;
using TalriBex.Module.Util;
using System;
using System.ComponentModel;
using System.Windows;

namespace TalriBex.Module.Models.Configuracao
{
    public class ConfiguracaoBancoDeDados : TabItem, IConfiguracaoBancoDeDados, IDataErrorInfo
    {
        public ConfiguracaoBancoDeDados(string tituloTabItem, string subTituloTabItem)
            : base(tituloTabItem, subTituloTabItem)
        {    
        }

        #region Campos

        private TipoSistema _tipoSistema;

        #endregion

        #region Métodos

        /// <summary>
        /// Needs a sistema whose Descricao converts to a TipoSistema; raising IsVisibility makes
        /// bound views re-read visibility after the type changes.
        /// </summary>
        protected virtual void SetarSistema(ISistema sistema)
        {
            _tipoSistema = sistema.Descricao.GetEnumFromDescription<TipoSistema>();
            RaisePropertyChanged(() => IsVisibility);
        }

        #endregion

        /// <summary>
        /// Armazena o caminho do banco de dados
        /// </summary>
        public string Caminho
        {
            get { return GetProperty(() => Caminho); }
            set { SetProperty(() => Caminho, value); }
        }

        public override string Error
        {
            get { return GetProperty(() => Error); }
            protected set { SetProperty(() => Error, value); }
        }



        /// <summary>
        /// Armazena validação do campo Caminho
        /// </summary>
        private bool ValidarCaminho
        {
            get
            {
                return Caminho.IsNotNullOrEmpty();
            }
        }

        public override string this[string columnName]
        {
            get
            {
                // Clearing first means any query for another column wipes an earlier message: an
                // empty Caminho still yields a valid tab once some other column is queried.
                Error = string.Empty;
                if (columnName == BindableBase.GetPropertyName(() => Caminho) &&
                    !ValidarCaminho)
                {
                    Error = "O campo 'Caminho' é obrigatório.";
                }
                // IsValid is computed from Error, so it is announced each time the indexer may
                // have changed Error.
                RaisePropertyChanged(() => IsValid);

                return Error;
            }
        }

        /// <summary>
        /// Armazena uma propriedade que verifica se esta TabItem possui alguma configuração inválida
        /// </summary>
        public override bool IsValid
        {
            get { return String.IsNullOrEmpty(Error); }
        }

        /// <summary>
        /// Armazena se está TabItem deve aparecer ou não na interface do usuário
        /// </summary>
        public override Visibility IsVisibility
        {
            get
            {
                // Hidden for these four types and shown for every other value, including whatever
                // _tipoSistema holds before SetarSistema runs.
                if (_tipoSistema == TipoSistema.SICina ||
                    _tipoSistema == TipoSistema.Sysroby ||
                    _tipoSistema == TipoSistema.Syscom ||
                    _tipoSistema == TipoSistema.SICorp)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }
    }
}
