// Stand-in for DevExpress.Mvvm.BindableBase (DevExpress MVVM 15.2), written from the suite's callers:
// properties kept by name through GetProperty/SetProperty, with change notification.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DevExpress.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        readonly Dictionary<string, object> propertyValues = new Dictionary<string, object>();

        protected T GetProperty<T>(Expression<Func<T>> expression)
        {
            return propertyValues.TryGetValue(GetPropertyName(expression), out var value) ? (T)value : default(T);
        }

        protected bool SetProperty<T>(Expression<Func<T>> expression, T value)
        {
            return SetProperty(expression, value, null);
        }

        /// <summary>
        /// Stores the value, raises PropertyChanged and then calls changedCallback, only when the value
        /// differs from the stored one; returns whether it changed.
        /// </summary>
        protected bool SetProperty<T>(Expression<Func<T>> expression, T value, Action changedCallback)
        {
            var propertyName = GetPropertyName(expression);
            if (EqualityComparer<T>.Default.Equals(GetProperty(expression), value))
                return false;
            propertyValues[propertyName] = value;
            RaisePropertyChanged(propertyName);
            changedCallback?.Invoke();
            return true;
        }

        /// <summary>With no property name: every property of the object changed.</summary>
        protected void RaisePropertyChanged()
        {
            RaisePropertyChanged((string)null);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> expression)
        {
            RaisePropertyChanged(GetPropertyName(expression));
        }

        protected void RaisePropertiesChanged(params string[] propertyNames)
        {
            foreach (var propertyName in propertyNames)
                RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertiesChanged(params Expression<Func<object>>[] expressions)
        {
            foreach (var expression in expressions)
                RaisePropertyChanged(GetPropertyName(expression));
        }

        /// <summary>The name of the member that the lambda reads: () => Prop, () => A.B (gives B), () => Method().</summary>
        protected static string GetPropertyName<T>(Expression<Func<T>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            if (body is MethodCallExpression call)
                return call.Method.Name;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
