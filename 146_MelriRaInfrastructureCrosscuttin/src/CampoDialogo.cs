/*
 * Base for dialog fields. The label and enabled flag are fixed at construction, while Foco is a
 * bindable flag that the data context flips to move focus to a field.
 */
using DevExpress.Mvvm;
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public abstract class CampoDialogo: BindableBase
    {
        protected CampoDialogo(string rotulo, bool habilitado)
        {            
            Rotulo = rotulo;
            Habilitado = habilitado;
        }

        public string Rotulo { get; }
        public bool Habilitado { get; }

        public bool Foco
        {
            get { return GetProperty(() => Foco); }
            set { SetProperty(() => Foco, value); }
        }
    }
}
