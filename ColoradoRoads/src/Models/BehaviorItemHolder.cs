using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.Models
{
    /// <summary>
    /// Wraps one list item with the commands its row runs and whether it is selected.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class BehaviorItemHolder<T> : MvxNotifyPropertyChanged
    {
        #region Ctor

        public BehaviorItemHolder(T dataModel)
        {
            DataModel = dataModel;
        }

        /// <summary>
        /// The select command hands this item's model to the handler.
        /// </summary>
        public BehaviorItemHolder(T dataModel, Func<T, Task> selectItemHandler)
            : this(dataModel)
        {
            SelectItemCommand = new MvxAsyncCommand(() => selectItemHandler(DataModel));
        }

        #endregion

        #region Properties

        public T DataModel { get; }

        private bool _selected;
        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (_selected == value)
                    return;
                _selected = value;
                RaisePropertyChanged(nameof(Selected));
            }
        }

        public ICommand SelectItemCommand { get; set; }

        public ICommand RemoveCommand { get; set; }

        #endregion
    }
}
