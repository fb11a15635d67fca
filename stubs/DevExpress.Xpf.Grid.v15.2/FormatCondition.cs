// Stand-in for DevExpress.Xpf.Grid.FormatCondition (DevExpress WPF 15.2): a rule that formats the cells of a
// field, or the whole row, where its expression holds. Applying the format is a renderer's job.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    public class FormatCondition : DependencyObject
    {
        public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register(
            nameof(FieldName), typeof(string), typeof(FormatCondition), new PropertyMetadata(null));

        public static readonly DependencyProperty ExpressionProperty = DependencyProperty.Register(
            nameof(Expression), typeof(string), typeof(FormatCondition), new PropertyMetadata(null));

        public static readonly DependencyProperty ApplyToRowProperty = DependencyProperty.Register(
            nameof(ApplyToRow), typeof(bool), typeof(FormatCondition), new PropertyMetadata(false));

        public static readonly DependencyProperty PredefinedFormatNameProperty = DependencyProperty.Register(
            nameof(PredefinedFormatName), typeof(string), typeof(FormatCondition), new PropertyMetadata(null));

        public string FieldName
        {
            get { return (string)GetValue(FieldNameProperty); }
            set { SetValue(FieldNameProperty, value); }
        }

        public string Expression
        {
            get { return (string)GetValue(ExpressionProperty); }
            set { SetValue(ExpressionProperty, value); }
        }

        public bool ApplyToRow
        {
            get { return (bool)GetValue(ApplyToRowProperty); }
            set { SetValue(ApplyToRowProperty, value); }
        }

        public string PredefinedFormatName
        {
            get { return (string)GetValue(PredefinedFormatNameProperty); }
            set { SetValue(PredefinedFormatNameProperty, value); }
        }
    }
}
