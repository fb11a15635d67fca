/*
 * A settings tab that holds a SQL Server server name and database name and checks that both are
 * filled in through IDataErrorInfo. It is shown only for one system type. SetarSistema turns the
 * system's description into a TipoSistema and tells the view to refresh IsVisibility. The indexer
 * rebuilds Error for the column it is asked about, and then raises IsValid, which is read from
 * Error.
 */
namespace TalriBex.Module.Models.Configuracao
{
    using Framework.Helpers;
    using Framework.Systems.Enums;
    using TalriBex.Framework.Systems.Interfaces;
    using TalriBex.Framework.Systems.Interfaces.Views;
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Windows;
    using Util;

    public class ConfiguracaoSqlServer : TabItem, IConfiguracaoSqlServer, IDataErrorInfo
    {
        /// <summary>
        /// Set only by SetarSistema and read by IsVisibility.
        /// </summary>
        TipoSistema _tipoSistema;
        public ConfiguracaoSqlServer(string tituloTabItem, string subTituloTabItem) : base(tituloTabItem, subTituloTabItem)
        {
        }

        protected virtual void SetarSistema(ISistema sistema)
        {
            _tipoSistema = sistema.Descricao.GetEnumFromDescription<TipoSistema>();
            // IsVisibility is computed rather than stored, so its change has to be raised by hand,
            // or the bound view keeps the old visibility.
            RaisePropertyChanged(() => IsVisibility);
        }

        public string Servidor
        {
            get { return GetProperty(() => Servidor); }
            set { SetProperty(() => Servidor, value); }
        }

        public string Database
        {
            get { return GetProperty(() => Database); }
            set { SetProperty(() => Database, value); }
        }

        public override string Error
        {
            get { return GetProperty(() => Error); }
            protected set
            {
                SetProperty(() => Error, value);
            }
        }

        public override string this[string columnName]
        {
            get
            {
                // Clearing first means Error only holds the result for the column asked about
                // last. For example, if Servidor is empty but Database was checked last and is
                // filled, Error is empty.
                Error = string.Empty;

                if (columnName == GetPropertyName(() => Servidor) && string.IsNullOrEmpty(Servidor))
                {
                    Error = "O campo 'Servido' é obrigatório.";
                }
                if (columnName == GetPropertyName(() => Database) && string.IsNullOrEmpty(Database))
                {
                    Error = "O campo 'Banco de dados' é obrigatório.";
                }

                // IsValid is derived from Error, so it is raised again after every column check.
                RaisePropertyChanged(() => IsValid);

                return this.Error;
            }
        }

        public override bool IsValid
        {
            get
            {
                // A null Error counts as valid, the same as an empty one.
                return String.IsNullOrEmpty(Error);
            }
        }

        public override Visibility IsVisibility
        {
            get
            {
                // The tab is shown only for SISTEMA_NORRONOR; it stays collapsed until a system has
                // been set.
                if (_tipoSistema != TipoSistema.SISTEMA_NORRONOR)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }
    }
}
