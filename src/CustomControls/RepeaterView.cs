/*
 * A grid that rebuilds all its children whenever ItemsSource, ItemTemplate or NoOfColumns is
 * replaced, placing one templated view per item, row by row.
 */
using System.Collections;
using Xamarin.Forms;

namespace MimeZo.CustomControls
{
    /// <summary>Lays out one view per item of ItemsSource, made from ItemTemplate, in NoOfColumns columns.</summary>
    public class RepeaterView : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RepeaterView), null, propertyChanged: (b, o, n) => ((RepeaterView)b).Build());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RepeaterView), null, propertyChanged: (b, o, n) => ((RepeaterView)b).Build());
        public static readonly BindableProperty NoOfColumnsProperty = BindableProperty.Create(nameof(NoOfColumns), typeof(string), typeof(RepeaterView), "1", propertyChanged: (b, o, n) => ((RepeaterView)b).Build());

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public string NoOfColumns { get => (string)GetValue(NoOfColumnsProperty); set => SetValue(NoOfColumnsProperty, value); }

        void Build()
        {
            // Clearing first keeps old views from piling up; with no source or template the grid
            // stays empty. Items added to the same collection cause no rebuild, since only a
            // property change calls Build.
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;
            // A non-number or a count below 1 gives one column. With 2 columns, five items land at
            // (0,0), (1,0), (0,1), (1,1) and (0,2).
            int columns = int.TryParse(NoOfColumns, out int n) && n > 0 ? n : 1, i = 0;
            foreach (var item in ItemsSource)
            {
                // The template's root must be a View; anything else throws on the cast.
                var view = (View)ItemTemplate.CreateContent();
                view.BindingContext = item;
                Children.Add(view, i % columns, i / columns);
                i++;
            }
        }
    }
}
