// Stand-in for the XamForms.Controls.Calendar package, which no registry here serves: only the members this app calls.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace XamForms.Controls
{
    /// <summary>
    /// A month view: a title with arrows to the previous and next month, a row of weekday names and
    /// six weeks of day buttons (the days of the neighbouring months in their own colours). A click
    /// on a day selects it, shows its month and raises <see cref="DateClicked"/>. Each day button has
    /// its day number as text and its date ("yyyy-MM-dd") as StyleId.
    /// The Disabled* look and DisableDatesLimitToMaxMinRange are kept but apply to no date: this
    /// app sets no date range.
    /// </summary>
    public class Calendar : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = Create(nameof(BorderColor), typeof(Color), Color.Transparent);
        public static readonly BindableProperty BorderWidthProperty = Create(nameof(BorderWidth), typeof(double), 0d);
        public static readonly BindableProperty DatesBackgroundColorProperty = Create(nameof(DatesBackgroundColor), typeof(Color), Color.White);
        public static readonly BindableProperty DatesBackgroundColorOutsideMonthProperty = Create(nameof(DatesBackgroundColorOutsideMonth), typeof(Color), Color.White);
        public static readonly BindableProperty DatesFontSizeProperty = Create(nameof(DatesFontSize), typeof(double), 14d);
        public static readonly BindableProperty DatesTextColorProperty = Create(nameof(DatesTextColor), typeof(Color), Color.Black);
        public static readonly BindableProperty DatesTextColorOutsideMonthProperty = Create(nameof(DatesTextColorOutsideMonth), typeof(Color), Color.Gray);
        public static readonly BindableProperty DisableDatesLimitToMaxMinRangeProperty = Create(nameof(DisableDatesLimitToMaxMinRange), typeof(bool), false);
        public static readonly BindableProperty DisabledBackgroundColorProperty = Create(nameof(DisabledBackgroundColor), typeof(Color), Color.Gray);
        public static readonly BindableProperty DisabledBorderColorProperty = Create(nameof(DisabledBorderColor), typeof(Color), Color.Transparent);
        public static readonly BindableProperty DisabledBorderWidthProperty = Create(nameof(DisabledBorderWidth), typeof(double), 0d);
        public static readonly BindableProperty DisabledFontSizeProperty = Create(nameof(DisabledFontSize), typeof(double), 14d);
        public static readonly BindableProperty DisabledTextColorProperty = Create(nameof(DisabledTextColor), typeof(Color), Color.Gray);
        public static readonly BindableProperty SelectedBorderColorProperty = Create(nameof(SelectedBorderColor), typeof(Color), Color.Blue);
        public static readonly BindableProperty SelectedBorderWidthProperty = Create(nameof(SelectedBorderWidth), typeof(double), 1d);
        public static readonly BindableProperty SelectedFontSizeProperty = Create(nameof(SelectedFontSize), typeof(double), 14d);
        public static readonly BindableProperty SelectedTextColorProperty = Create(nameof(SelectedTextColor), typeof(Color), Color.Blue);
        public static readonly BindableProperty TitleLabelFontSizeProperty = Create(nameof(TitleLabelFontSize), typeof(double), 16d);
        public static readonly BindableProperty TitleLabelTextColorProperty = Create(nameof(TitleLabelTextColor), typeof(Color), Color.Black);
        public static readonly BindableProperty TitleLeftArrowTextColorProperty = Create(nameof(TitleLeftArrowTextColor), typeof(Color), Color.Black);
        public static readonly BindableProperty TitleRightArrowTextColorProperty = Create(nameof(TitleRightArrowTextColor), typeof(Color), Color.Black);
        public static readonly BindableProperty WeekdaysBackgroundColorProperty = Create(nameof(WeekdaysBackgroundColor), typeof(Color), Color.Transparent);
        public static readonly BindableProperty WeekdaysFontSizeProperty = Create(nameof(WeekdaysFontSize), typeof(double), 14d);
        public static readonly BindableProperty WeekdaysTextColorProperty = Create(nameof(WeekdaysTextColor), typeof(Color), Color.Black);

        static BindableProperty Create(string name, Type type, object defaultValue) =>
            BindableProperty.Create(name, type, typeof(Calendar), defaultValue,
                propertyChanged: (b, o, n) => ((Calendar)b).Refresh());

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public double BorderWidth { get => (double)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public Color DatesBackgroundColor { get => (Color)GetValue(DatesBackgroundColorProperty); set => SetValue(DatesBackgroundColorProperty, value); }
        public Color DatesBackgroundColorOutsideMonth { get => (Color)GetValue(DatesBackgroundColorOutsideMonthProperty); set => SetValue(DatesBackgroundColorOutsideMonthProperty, value); }
        public double DatesFontSize { get => (double)GetValue(DatesFontSizeProperty); set => SetValue(DatesFontSizeProperty, value); }
        public Color DatesTextColor { get => (Color)GetValue(DatesTextColorProperty); set => SetValue(DatesTextColorProperty, value); }
        public Color DatesTextColorOutsideMonth { get => (Color)GetValue(DatesTextColorOutsideMonthProperty); set => SetValue(DatesTextColorOutsideMonthProperty, value); }
        public bool DisableDatesLimitToMaxMinRange { get => (bool)GetValue(DisableDatesLimitToMaxMinRangeProperty); set => SetValue(DisableDatesLimitToMaxMinRangeProperty, value); }
        public Color DisabledBackgroundColor { get => (Color)GetValue(DisabledBackgroundColorProperty); set => SetValue(DisabledBackgroundColorProperty, value); }
        public Color DisabledBorderColor { get => (Color)GetValue(DisabledBorderColorProperty); set => SetValue(DisabledBorderColorProperty, value); }
        public double DisabledBorderWidth { get => (double)GetValue(DisabledBorderWidthProperty); set => SetValue(DisabledBorderWidthProperty, value); }
        public double DisabledFontSize { get => (double)GetValue(DisabledFontSizeProperty); set => SetValue(DisabledFontSizeProperty, value); }
        public Color DisabledTextColor { get => (Color)GetValue(DisabledTextColorProperty); set => SetValue(DisabledTextColorProperty, value); }
        public Color SelectedBorderColor { get => (Color)GetValue(SelectedBorderColorProperty); set => SetValue(SelectedBorderColorProperty, value); }
        public double SelectedBorderWidth { get => (double)GetValue(SelectedBorderWidthProperty); set => SetValue(SelectedBorderWidthProperty, value); }
        public double SelectedFontSize { get => (double)GetValue(SelectedFontSizeProperty); set => SetValue(SelectedFontSizeProperty, value); }
        public Color SelectedTextColor { get => (Color)GetValue(SelectedTextColorProperty); set => SetValue(SelectedTextColorProperty, value); }
        public double TitleLabelFontSize { get => (double)GetValue(TitleLabelFontSizeProperty); set => SetValue(TitleLabelFontSizeProperty, value); }
        public Color TitleLabelTextColor { get => (Color)GetValue(TitleLabelTextColorProperty); set => SetValue(TitleLabelTextColorProperty, value); }
        public Color TitleLeftArrowTextColor { get => (Color)GetValue(TitleLeftArrowTextColorProperty); set => SetValue(TitleLeftArrowTextColorProperty, value); }
        public Color TitleRightArrowTextColor { get => (Color)GetValue(TitleRightArrowTextColorProperty); set => SetValue(TitleRightArrowTextColorProperty, value); }
        public Color WeekdaysBackgroundColor { get => (Color)GetValue(WeekdaysBackgroundColorProperty); set => SetValue(WeekdaysBackgroundColorProperty, value); }
        public double WeekdaysFontSize { get => (double)GetValue(WeekdaysFontSizeProperty); set => SetValue(WeekdaysFontSizeProperty, value); }
        public Color WeekdaysTextColor { get => (Color)GetValue(WeekdaysTextColorProperty); set => SetValue(WeekdaysTextColorProperty, value); }

        public event EventHandler<DateTimeEventArgs> DateClicked;

        const int Weeks = 6;
        readonly Button leftArrow = new Button { Text = "<", BackgroundColor = Color.Transparent };
        readonly Button rightArrow = new Button { Text = ">", BackgroundColor = Color.Transparent };
        readonly Label title = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
        readonly Label[] weekdays = new Label[7];
        readonly Button[] days = new Button[7 * Weeks];
        readonly DateTime[] dates = new DateTime[7 * Weeks];
        DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        DateTime? selected;

        public Calendar()
        {
            leftArrow.Clicked += (s, e) => ShowMonth(month.AddMonths(-1));
            rightArrow.Clicked += (s, e) => ShowMonth(month.AddMonths(1));

            var header = new Grid { ColumnSpacing = 0 };
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            header.Children.Add(leftArrow, 0, 0);
            header.Children.Add(title, 1, 0);
            header.Children.Add(rightArrow, 2, 0);

            var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            for (int c = 0; c < 7; c++)
            {
                weekdays[c] = new Label { HorizontalTextAlignment = TextAlignment.Center };
                grid.Children.Add(weekdays[c], c, 0);
            }
            for (int i = 0; i < days.Length; i++)
            {
                int cell = i;
                days[i] = new Button { Padding = 0 };
                days[i].Clicked += (s, e) => OnDayClicked(dates[cell]);
                grid.Children.Add(days[i], i % 7, 1 + i / 7);
            }

            Content = new StackLayout { Spacing = 0, Children = { header, grid } };
            Refresh();
        }

        void ShowMonth(DateTime date)
        {
            month = new DateTime(date.Year, date.Month, 1);
            Refresh();
        }

        void OnDayClicked(DateTime date)
        {
            selected = date;
            ShowMonth(date);
            DateClicked?.Invoke(this, new DateTimeEventArgs(date));
        }

        void Refresh()
        {
            // Called by every property change, including those made while the base constructor and
            // the field initialisers have not yet run.
            if (days == null || days[days.Length - 1] == null)
                return;

            var format = CultureInfo.CurrentCulture.DateTimeFormat;
            title.Text = month.ToString("MMMM yyyy", format);
            title.TextColor = TitleLabelTextColor;
            title.FontSize = TitleLabelFontSize;
            leftArrow.TextColor = TitleLeftArrowTextColor;
            rightArrow.TextColor = TitleRightArrowTextColor;

            int firstDay = (int)format.FirstDayOfWeek;
            for (int c = 0; c < 7; c++)
            {
                weekdays[c].Text = format.AbbreviatedDayNames[(firstDay + c) % 7];
                weekdays[c].TextColor = WeekdaysTextColor;
                weekdays[c].BackgroundColor = WeekdaysBackgroundColor;
                weekdays[c].FontSize = WeekdaysFontSize;
            }

            int lead = ((int)month.DayOfWeek - firstDay + 7) % 7;
            DateTime start = month.AddDays(-lead);
            for (int i = 0; i < days.Length; i++)
            {
                DateTime date = start.AddDays(i);
                dates[i] = date;
                Button day = days[i];
                day.Text = date.Day.ToString(CultureInfo.InvariantCulture);
                day.StyleId = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                bool inMonth = date.Month == month.Month;
                if (selected == date)
                {
                    day.TextColor = SelectedTextColor;
                    day.FontSize = SelectedFontSize;
                    day.BorderColor = SelectedBorderColor;
                    day.BorderWidth = SelectedBorderWidth;
                }
                else
                {
                    day.TextColor = inMonth ? DatesTextColor : DatesTextColorOutsideMonth;
                    day.FontSize = DatesFontSize;
                    day.BorderColor = BorderColor;
                    day.BorderWidth = BorderWidth;
                }
                day.BackgroundColor = inMonth ? DatesBackgroundColor : DatesBackgroundColorOutsideMonth;
            }
        }
    }
}
