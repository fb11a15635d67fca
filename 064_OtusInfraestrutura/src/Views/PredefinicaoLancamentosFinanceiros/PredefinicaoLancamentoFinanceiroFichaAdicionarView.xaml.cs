using System;
using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views.PredefinicaoLancamentosFinanceiros
{
    public class PredefinicaoLancamentoFinanceiroFichaAdicionarView : UserControl, System.Windows.Markup.IComponentConnector
    {
        public PredefinicaoLancamentoFinanceiroFichaAdicionarView()
        {
            InitializeComponent();
        }

        #region Members

        #region Declarations

        internal FichaBasePersistir FichaBase;
        private bool _contentLoaded;

        #endregion

        #endregion

        #region IComponentConnector Members

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            var resourceLocater = new Uri("/Infraestrutura;component/views/predefinicaolancamentosfinanceiros/predefinicaolancamentofinanceirofichaadicionarview.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode, System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            if (connectionId == 1)
            {
                FichaBase = (FichaBasePersistir)target;
            }
            else
            {
                _contentLoaded = true;
            }
        }

        #endregion
    }
}
