/*
 * Holds a color for forms as a bindable property, so assigning a new value raises change
 * notifications.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm;
using LordeTia.Infraestrutura.Interfaces;

namespace LordeTia.Infraestrutura.Models.Formularios
{
    public class Base : BindableBase
    {
        public ICor Cor
        {
            get { return GetProperty(() => Cor); }
            set { SetProperty(() => Cor, value); }
        }
    }
}
