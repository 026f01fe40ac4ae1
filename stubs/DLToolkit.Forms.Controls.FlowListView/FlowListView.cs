// Stand-in for the DLToolkit.Forms.Controls.FlowListView package, which no registry here serves: only the members this app calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    /// <summary>
    /// A ListView that lays <see cref="FlowItemsSource"/> out in rows of <see cref="FlowColumnCount"/>
    /// items. The ListView's own ItemsSource is the list of rows (each a list of items); each row is a
    /// Grid with one column per item, made from <see cref="FlowColumnTemplate"/> with the item as its
    /// BindingContext. A tap on an item raises <see cref="FlowItemTapped"/> with that item.
    /// </summary>
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowItemsSourceProperty =
            BindableProperty.Create(nameof(FlowItemsSource), typeof(IList), typeof(FlowListView), null,
                propertyChanged: (b, o, n) => ((FlowListView)b).OnFlowItemsSourceChanged((IList)o, (IList)n));

        public static readonly BindableProperty FlowColumnCountProperty =
            BindableProperty.Create(nameof(FlowColumnCount), typeof(int), typeof(FlowListView), 1,
                validateValue: (b, v) => (int)v > 0,
                propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

        public static readonly BindableProperty FlowColumnTemplateProperty =
            BindableProperty.Create(nameof(FlowColumnTemplate), typeof(DataTemplate), typeof(FlowListView), null,
                propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

        public event EventHandler<ItemTappedEventArgs> FlowItemTapped;

        public FlowListView()
        {
            SelectionMode = ListViewSelectionMode.None;
            ItemTemplate = new DataTemplate(() => new FlowRowCell(this));
        }

        public IList FlowItemsSource
        {
            get => (IList)GetValue(FlowItemsSourceProperty);
            set => SetValue(FlowItemsSourceProperty, value);
        }

        public int FlowColumnCount
        {
            get => (int)GetValue(FlowColumnCountProperty);
            set => SetValue(FlowColumnCountProperty, value);
        }

        public DataTemplate FlowColumnTemplate
        {
            get => (DataTemplate)GetValue(FlowColumnTemplateProperty);
            set => SetValue(FlowColumnTemplateProperty, value);
        }

        /// <summary>
        /// Scrolls to the row holding <paramref name="item"/>. An int that is not itself one of the
        /// items is taken as an item's index, so 0 means the first row.
        /// </summary>
        public void FlowScrollTo(object item, ScrollToPosition position, bool animated)
        {
            var items = FlowItemsSource;
            if (items == null || items.Count == 0)
                return;
            int index = items.IndexOf(item);
            if (index < 0 && item is int i && i >= 0 && i < items.Count)
                index = i;
            if (index < 0 || !(ItemsSource is IList rows))
                return;
            ScrollTo(rows[index / FlowColumnCount], position, animated);
        }

        /// <summary>
        /// What a tap on an item does: raises <see cref="FlowItemTapped"/> with the item and its index in
        /// <see cref="FlowItemsSource"/>. The platform (or a test host) calls it.
        /// </summary>
        public void SendFlowItemTapped(object item)
        {
            int index = FlowItemsSource?.IndexOf(item) ?? -1;
            FlowItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item, index));
        }

        void OnFlowItemsSourceChanged(IList oldItems, IList newItems)
        {
            if (oldItems is INotifyCollectionChanged oldObservable)
                oldObservable.CollectionChanged -= OnFlowItemsCollectionChanged;
            if (newItems is INotifyCollectionChanged newObservable)
                newObservable.CollectionChanged += OnFlowItemsCollectionChanged;
            BuildRows();
        }

        void OnFlowItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => BuildRows();

        void BuildRows()
        {
            var items = FlowItemsSource;
            if (items == null)
            {
                ItemsSource = null;
                return;
            }
            int columns = FlowColumnCount;
            var rows = new List<List<object>>();
            for (int i = 0; i < items.Count; i += columns)
            {
                var row = new List<object>(columns);
                for (int j = i; j < i + columns && j < items.Count; j++)
                    row.Add(items[j]);
                rows.Add(row);
            }
            ItemsSource = rows;
        }

        /// <summary>One row: a Grid with a column per item, filled when the row becomes its BindingContext.</summary>
        sealed class FlowRowCell : ViewCell
        {
            readonly FlowListView owner;

            public FlowRowCell(FlowListView owner)
            {
                this.owner = owner;
            }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
                int columns = owner.FlowColumnCount;
                for (int c = 0; c < columns; c++)
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var template = owner.FlowColumnTemplate;
                if (BindingContext is IList row && template != null)
                {
                    for (int c = 0; c < row.Count && c < columns; c++)
                    {
                        object item = row[c];
                        object content = template.CreateContent();
                        var view = content as View ?? (content as ViewCell)?.View;
                        if (view == null)
                            continue;
                        view.BindingContext = item;
                        var tap = new TapGestureRecognizer();
                        tap.Tapped += (s, e) => owner.SendFlowItemTapped(item);
                        view.GestureRecognizers.Add(tap);
                        Grid.SetColumn(view, c);
                        grid.Children.Add(view);
                    }
                }
                View = grid;
            }
        }
    }
}
