using System;
using System.Windows;
using System.Windows.Controls;

namespace Otus.Infraestrutura.Views.ApoioEstrategicoVendas
{
    public class ApoioEstrategicoVendaFichaView : UserControl, System.Windows.Markup.IComponentConnector
    {
        public ApoioEstrategicoVendaFichaView()
        {
            InitializeComponent();
        }

        #region Members

        #region Declarations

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
            Uri resourceLocater = new Uri("/Infraestrutura;component/views/apoioestrategicovendas/apoioestrategicovendafichaview.xaml", UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        internal Delegate _CreateDelegate(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [System.Diagnostics.DebuggerNonUserCode, System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            _contentLoaded = true;
        }

        #endregion
    }
}
