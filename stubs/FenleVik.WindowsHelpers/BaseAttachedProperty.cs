// Stand-in for the maker's FenleVik.WindowsHelpers.BaseAttachedProperty: declares an attached
// property "Value" on TParent, used in XAML as TParent.Value; a change calls OnValueChanged on
// the one TParent instance.
using System.Windows;

namespace FenleVik.WindowsHelpers
{
    public abstract class BaseAttachedProperty<TParent, TProperty> where TParent : new()
    {
        private static readonly TParent Instance = new TParent();

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached("Value", typeof(TProperty), typeof(TParent),
                new PropertyMetadata(default(TProperty), OnValuePropertyChanged));

        public static TProperty GetValue(DependencyObject d)
        {
            return (TProperty)d.GetValue(ValueProperty);
        }

        public static void SetValue(DependencyObject d, TProperty value)
        {
            d.SetValue(ValueProperty, value);
        }

        public virtual void OnValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (Instance as BaseAttachedProperty<TParent, TProperty>)?.OnValueChanged(d, e);
        }
    }
}
