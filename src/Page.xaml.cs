/*
 * Shows a grid of sample cars whose engine list comes from a page resource, and keeps the grid's
 * column order and widths in isolated storage. The constructor registers the empty Engines
 * collection and the localized strings as resources before InitializeComponent, and
 * UserControl_Loaded then fills engines and cars and binds the grid. Reordering a column saves
 * every column's layout; the first LayoutUpdated, or the load button, applies the stored layout
 * back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.IsolatedStorage;

namespace ComboLookup
{
    public partial class Page : UserControl
    {
        private ObservableCollection<Car> _cars;
        private Engines _engines;
        private bool _gridSettingsLoaded;

        public Page()
        {
            // These must run before InitializeComponent so that XAML lookups of these resource
            // keys find them while the markup is parsed.
            LoadEngines();
            LoadLocalStrings();

            InitializeComponent();

            _cars = new ObservableCollection<Car>();

            //Flag that grid settings only has to be loaded once (when page is first initialized)
            _gridSettingsLoaded = false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // This is the same instance the constructor put in Resources, so anything bound to it
            // sees these four engines. Cars pick engines by index; for example, TT gets
            // _engines[0], the TDI1.9 diesel.
            _engines = (Engines)this.Resources["Engines"];
            _engines.Add(new Engine("Diesel", "TDI1.9", 4));
            _engines.Add(new Engine("Petrol", "TSI1.6", 4));
            _engines.Add(new Engine("Petrol", "5.2V10", 10));
            _engines.Add(new Engine("Petrol", "3.6V6B", 6));

            _cars.Add(new Car("Audi", "TT", _engines[0]));
            _cars.Add(new Car("Audi", "R8", _engines[2]));
            _cars.Add(new Car("Porsche", "911", _engines[3]));
            _cars.Add(new Car("Volkswagen", "Golf", _engines[1]));

            CarGrid.ItemsSource = _cars;
        }

        private void LoadEngines()
        {
            this.Resources.Add("Engines", new Engines());
        }

        private void LoadLocalStrings()
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(
                "ComboLookup.Resources.Strings",
                System.Reflection.Assembly.GetExecutingAssembly());

            System.Resources.ResourceSet resourceSet = rm.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true);

            System.Collections.IDictionaryEnumerator en = resourceSet.GetEnumerator();
            while (en.MoveNext())
            {
                // Resources.Add throws on a duplicate key, so a string key equal to Engines or to
                // another existing resource would fail here.
                this.Resources.Add(en.Key.ToString(), en.Value);
            }
        }

        private void CarGrid_ColumnReordered(object sender, DataGridColumnEventArgs e)
        {
            SaveGridLayout();
        }

        private void SaveGridLayout()
        {
            List<ColumnSetting> columnSettings = new List<ColumnSetting>();

            for (int i = 0; i < CarGrid.Columns.Count; i++)
            {
                DataGridColumn column = CarGrid.Columns[i];
                // Index records the column's position in Columns and DisplayIndex where it is
                // shown. ActualWidth is the rendered width, saved and later restored as a fixed
                // width.
                ColumnSetting columnSetting = new ColumnSetting(column.DisplayIndex, i, column.ActualWidth);
                columnSettings.Add(columnSetting);
            }

            IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;

            if (!appSettings.Contains("carGrid"))
                appSettings.Add("carGrid", null);

            // The list is stored in ApplicationSettings, which persists to isolated storage when
            // the application exits or Save is called.
            appSettings["carGrid"] = columnSettings;

            if (!appSettings.Contains("carGridSorts"))
                appSettings.Add("carGridSorts", null);
        }

        private void LoadGridSettings()
        {
            IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;

            if (appSettings.Contains("carGrid"))
            {
                List<ColumnSetting> columnSettings = appSettings["carGrid"] as List<ColumnSetting>;
                if (columnSettings != null)
                {
                    foreach (ColumnSetting columnSetting in columnSettings)
                    {
                        // Index must be a valid position in the grid's current Columns, so stored
                        // settings assume the same column set as when they were saved.
                        DataGridColumn column = CarGrid.Columns[columnSetting.Index];
                        column.DisplayIndex = columnSetting.DisplayIndex;
                        column.Width = new DataGridLength(columnSetting.Width);
                    }
                }
            }
        }

        private void LoadSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            LoadGridSettings();
        }

        private void CarGrid_LayoutUpdated(object sender, EventArgs e)
        {
            //Load grid settings when page is ready
            if (!_gridSettingsLoaded)
            {
                // The flag is set before loading because applying widths and display indexes
                // changes layout and raises LayoutUpdated again; later events then return at once.
                _gridSettingsLoaded = true;
                LoadGridSettings();
            }
        }
    }
}
