// Shows each screen as the Droid views would, generically by reflection: the view model's title,
// its bound properties with lists numbered, and for a road container its three tabs. Typed lines
// stand in for taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using ColoradoRoads.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace ConsoleHost
{
    /// <summary>
    /// Keeps a stack of screens, and the last one is shown and takes typed commands. A road
    /// container is kept together with its three tab view models. Screen returns that group, so
    /// pausing, resuming, destroying, waiting and printing treat the container and its tabs alike.
    /// </summary>
    public class ConsolePresenter : IMvxViewPresenter
    {
        /// <summary>
        /// Screens in the order they were opened. Close removes a screen wherever it stands, not
        /// only the one on top.
        /// </summary>
        private readonly List<ViewModelBase> _screens = new List<ViewModelBase>();
        /// <summary>
        /// Tab view models keyed by their container screen. Close removes the entry together with
        /// its screen.
        /// </summary>
        private readonly Dictionary<ViewModelBase, List<ViewModelBase>> _tabs = new Dictionary<ViewModelBase, List<ViewModelBase>>();
        /// <summary>
        /// Numbered rows from the last printing: each key is a listed item, and each value is the
        /// view model whose property listed it. Row n sits at index n - 1. Print rebuilds this
        /// list, so a row number holds only until the next printing.
        /// </summary>
        private readonly List<KeyValuePair<object, ViewModelBase>> _rows = new List<KeyValuePair<object, ViewModelBase>>();

        public ViewModelBase Current => _screens.LastOrDefault();

        #region IMvxViewPresenter

        public void Show(IMvxViewModel viewModel)
        {
            var screen = (ViewModelBase)viewModel;
            // The screen being covered is paused, with its tabs, before the new one goes on the
            // stack.
            if (Current != null)
                Screen(Current).ForEach(vm => vm.OnPause());
            _screens.Add(screen);

            // The road container shows the Info, Road Work and Favorites tabs for its road, as
            // CurrentTravelInfoBaseView does.
            var container = screen as CurrentTravelInfoBaseViewModel;
            if (container != null)
            {
                // Each tab is loaded with the container's road name, passed through InitParameter
                // and given under the key "parameter".
                var parameters = new Dictionary<string, string> { ["parameter"] = new InitParameter<string>(container.RoadName).parameter };
                var locator = Mvx.Resolve<IMvxViewModelLocator>();
                // This array fixes the tab order, and Print prints the tabs after the screen in
                // this order.
                _tabs[screen] = new[] { typeof(InfoViewModel), typeof(RoadWorksViewModel), typeof(FavoritesViewModel) }
                    .Select(type => (ViewModelBase)locator.Load(type, parameters))
                    .ToList();
            }

            // Resuming comes after the tabs are created, so the tabs resume together with their
            // container.
            Screen(screen).ForEach(vm => vm.OnResume());
            Print();
        }

        public void Close(IMvxViewModel viewModel)
        {
            var screen = (ViewModelBase)viewModel;
            // Closing a screen that is not on the stack does nothing, so a second close of the
            // same screen has no effect.
            if (!_screens.Remove(screen))
                return;

            Screen(screen).ForEach(vm =>
            {
                vm.OnPause();
                vm.OnDestroy();
            });
            _tabs.Remove(screen);
            // After a removal, the screen below, if any, is resumed and printed. When no screen is
            // left, nothing prints, and "back" in Handle then returns false.
            if (Current != null)
            {
                Screen(Current).ForEach(vm => vm.OnResume());
                Print();
            }
        }

        #endregion

        #region Typed lines

        /// <summary>
        /// Runs one typed line; false once the app should end.
        /// </summary>
        public bool Handle(string line)
        {
            // Repeated spaces give no empty words, so "run  Name  2" still splits into three
            // words.
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;

            // Kept so that Handle can tell afterwards whether the command changed the screen.
            var shown = Current;
            int row;
            try
            {
                switch (words[0].ToLowerInvariant())
                {
                    case "quit":
                        return false;
                    case "back":
                        Current.Close();
                        // When the last screen is closed, Current becomes null, and returning
                        // false ends the input loop.
                        return Current != null;
                    // A select or run with the wrong number of words, or a row that is not a
                    // number, matches no case and falls to default, which prints the usage line.
                    case "select" when words.Length == 2 && int.TryParse(words[1], out row):
                        Select(row);
                        break;
                    case "run" when words.Length == 2:
                        // The command is looked for on the screen first and then on its tabs in
                        // order. The first part that has it wins.
                        Run(words[1], Screen(Current));
                        break;
                    case "run" when words.Length == 3 && int.TryParse(words[2], out row):
                        // The command is looked for on the row item, then on its DataModel. If the
                        // row is out of range, Row prints that and gives null, so the sequence is
                        // empty and "No command" is printed as well.
                        Run(words[1], new[] { Row(row) }.Where(item => item != null).SelectMany(item => new[] { item, Unwrap(item) }));
                        break;
                    default:
                        Console.WriteLine("Type: run <Command> [row], select <row>, back or quit.");
                        return true;
                }
            }
            catch (Exception e)
            {
                // GetBaseException reports the innermost exception, so an exception thrown inside
                // a getter or command reached through reflection shows its own message rather than
                // the wrapper's. After an error, the screen is printed again unless it changed.
                Console.WriteLine($"[error] {e.GetBaseException().Message}");
            }

            // A command that opened or closed a screen has shown it already.
            if (Current == shown)
                Print();
            return true;
        }

        private void Select(int number)
        {
            var row = Row(number);
            if (row == null)
                return;

            // The row's own select command, or a command of its screen that takes the row.
            var command = Property<ICommand>(row, "SelectItemCommand");
            // The view model that listed the row, whose commands are searched when the row has no
            // select command of its own.
            var owner = _rows[number - 1].Value;
            // A row's own SelectItemCommand receives the row itself as its argument.
            var argument = command != null ? row : null;
            if (command == null)
            {
                foreach (var candidate in Commands(owner).Select(pair => pair.Value))
                {
                    // For a generic command such as MvxCommand<T>, this takes T. A non-generic
                    // command gives null, so it never matches and is skipped. The first command,
                    // in reflection order, whose T fits the row or its DataModel is used.
                    var type = candidate.GetType().GetGenericArguments().FirstOrDefault();
                    argument = new[] { row, Unwrap(row) }.FirstOrDefault(item => type != null && type.IsInstanceOfType(item));
                    if (argument != null)
                    {
                        command = candidate;
                        break;
                    }
                }
            }

            if (command == null)
                Console.WriteLine($"Row {number} opens nothing.");
            else
                Execute(command, argument);
        }

        private void Run(string name, IEnumerable<object> targets)
        {
            // Property names are matched exactly and case-sensitively, so "run refresh" does not
            // find a command named Refresh.
            var command = targets.Select(target => Property<ICommand>(target, name)).FirstOrDefault(item => item != null);
            if (command == null)
                Console.WriteLine($"No command {name} here.");
            else
                Execute(command, null);
        }

        private static void Execute(ICommand command, object argument)
        {
            var asyncCommand = command as IMvxAsyncCommand;
            // Async commands are waited on, so their work, including any screen they open,
            // finishes before Handle goes on, and their exceptions reach Handle's catch.
            if (asyncCommand != null)
                asyncCommand.ExecuteAsync(argument).GetAwaiter().GetResult();
            else
                command.Execute(argument);
        }

        private object Row(int number)
        {
            // Rows are numbered from 1. Out-of-range numbers are reported here, so callers only
            // check for null.
            if (number >= 1 && number <= _rows.Count)
                return _rows[number - 1].Key;

            Console.WriteLine($"There is no row {number}.");
            return null;
        }

        #endregion

        #region Printing

        private void Print()
        {
            var screen = Current;
            var parts = Screen(screen);
            // Each part is waited on before the rows are cleared and printed, so the numbers match
            // settled data. This method expects Current to be non-null.
            parts.ForEach(WaitUntilLoaded);
            _rows.Clear();

            Console.WriteLine();
            Console.WriteLine($"=== {screen.Title ?? screen.GetType().Name} ===");
            PrintProperties(screen);
            foreach (var tab in parts.Skip(1))
            {
                // For example, InfoViewModel prints as "--- Info tab ---".
                Console.WriteLine($"--- {tab.GetType().Name.Replace("ViewModel", string.Empty)} tab ---");
                PrintProperties(tab);
            }

            // Command names from the screen and its tabs are merged without duplicates. A name
            // shared by two parts is listed once, and "run Name" reaches the first part that has
            // it.
            Console.WriteLine("Commands: " + string.Join(", ", parts.SelectMany(Commands).Select(pair => pair.Key).Distinct()));
        }

        private void PrintProperties(ViewModelBase viewModel)
        {
            // Only properties declared below ViewModelBase are kept, and indexers are left out.
            // Commands and any property that shares a name with one of ViewModelBase's own
            // properties, such as Title or IsBusy, are also excluded.
            var properties = viewModel.GetType().GetProperties()
                .Where(p => p.DeclaringType.IsSubclassOf(typeof(ViewModelBase)) && p.GetIndexParameters().Length == 0)
                .Where(p => !typeof(ICommand).IsAssignableFrom(p.PropertyType) && typeof(ViewModelBase).GetProperty(p.Name) == null);
            foreach (var property in properties)
            {
                var value = property.GetValue(viewModel);
                // Null values and empty strings are skipped. An empty list still prints its
                // heading, with no rows under it.
                if (value == null || value is string && (string)value == string.Empty)
                    continue;

                // Any enumerable other than a string becomes numbered rows. Numbering continues
                // across properties and tabs, so lists of 3 and 2 items give rows 1 to 5.
                if (value is IEnumerable && !(value is string))
                {
                    Console.WriteLine($"{property.Name}:");
                    foreach (var item in Flatten((IEnumerable)value))
                    {
                        _rows.Add(new KeyValuePair<object, ViewModelBase>(item, viewModel));
                        Console.WriteLine($"  {_rows.Count}. {Describe(item)}");
                    }
                }
                else
                {
                    // Simple values print as they are, and other objects print their plain values
                    // through Describe.
                    Console.WriteLine($"{property.Name}: {(IsSimple(value.GetType()) ? value : Describe(value))}");
                }
            }
        }

        private static IEnumerable<object> Flatten(IEnumerable items)
        {
            foreach (var item in items)
            {
                // Nested lists are flattened, so each leaf item gets its own row number. Strings
                // are enumerable over their characters, so they are excluded here to stay whole.
                if (item is IEnumerable && !(item is string))
                {
                    foreach (var inner in Flatten((IEnumerable)item))
                        yield return inner;
                }
                else
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// The row's plain values, its title or name first.
        /// </summary>
        private static string Describe(object item)
        {
            // An item that wraps a DataModel is described by that model.
            var model = Unwrap(item);
            // Only simple, non-indexed properties are kept, leaving out three state flags by name.
            // Title or Name comes first, and the stable OrderBy keeps the rest in reflection
            // order. Null or empty values are dropped, giving, for example, "Name: A, Count: 3".
            var values = model.GetType().GetProperties()
                .Where(p => IsSimple(p.PropertyType) && p.GetIndexParameters().Length == 0 && p.Name != "StickerState" && p.Name != "BusyState" && p.Name != "IsBusy")
                .OrderBy(p => p.Name == "Title" || p.Name == "Name" ? 0 : 1)
                .Select(p => new { p.Name, Value = p.GetValue(model) })
                .Where(p => p.Value != null && p.Value.ToString() != string.Empty)
                .Select(p => $"{p.Name}: {p.Value}");
            return string.Join(", ", values);
        }

        #endregion

        #region Utility

        private List<ViewModelBase> Screen(ViewModelBase screen)
        {
            // The screen comes first and its tabs follow, and Print relies on this when it uses
            // Skip(1) to reach the tabs.
            var parts = new List<ViewModelBase> { screen };
            if (_tabs.ContainsKey(screen))
                parts.AddRange(_tabs[screen]);
            return parts;
        }

        private static IEnumerable<KeyValuePair<string, ICommand>> Commands(object viewModel)
        {
            // Every public property whose type is an ICommand, paired with its name. Properties
            // whose value is null are left out.
            return viewModel.GetType().GetProperties()
                .Where(p => typeof(ICommand).IsAssignableFrom(p.PropertyType))
                .Select(p => new KeyValuePair<string, ICommand>(p.Name, (ICommand)p.GetValue(viewModel)))
                .Where(pair => pair.Value != null);
        }

        private static T Property<T>(object target, string name) where T : class
            => target.GetType().GetProperty(name)?.GetValue(target) as T;

        /// <summary>
        /// Gives the item's DataModel when it has such a property with a non-null value, and
        /// otherwise the item itself.
        /// </summary>
        private static object Unwrap(object item) => item.GetType().GetProperty("DataModel")?.GetValue(item) ?? item;

        private static bool IsSimple(Type type)
        {
            // A nullable type counts as simple through its underlying type, so int? is treated as
            // int.
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }

        /// <summary>
        /// Waits until the screen is not busy and its properties have stopped changing.
        /// </summary>
        private static void WaitUntilLoaded(ViewModelBase viewModel)
        {
            var lastChange = DateTime.UtcNow;
            PropertyChangedEventHandler changed = (sender, args) => lastChange = DateTime.UtcNow;
            viewModel.PropertyChanged += changed;
            var deadline = DateTime.UtcNow.AddSeconds(15);
            // Every PropertyChanged pushes lastChange forward. The loop ends once the view model
            // is not busy and 400 ms have passed with no change, or after 15 s in any case. A load
            // that raises changes every 100 ms keeps it waiting until the changes stop, plus 400
            // ms.
            while (DateTime.UtcNow < deadline && (viewModel.IsBusy || DateTime.UtcNow - lastChange < TimeSpan.FromMilliseconds(400)))
            {
                Thread.Sleep(20);
            }

            // Unsubscribing keeps handlers from piling up over repeated printings.
            viewModel.PropertyChanged -= changed;
        }

        #endregion
    }
}
