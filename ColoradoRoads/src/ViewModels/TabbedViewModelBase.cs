/*
 * Holds the bindable state that road screens with a tab per direction share: the two tab labels,
 * one item list per direction, and the per-direction segment holders. Nothing here fills them.
 * Each setter raises a change only when the value differs. The holder collection is created once
 * and never replaced, so views follow only its adds and removes, not changes inside each inner
 * list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ColoradoRoads.Models;
using ColoradoRoads.ViewModels.I70;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Json;

namespace ColoradoRoads.ViewModels
{
    /// <summary>
    /// A road screen with one tab for each travel direction.
    /// </summary>
    [Preserve(AllMembers = true)]
    public abstract class TabbedViewModelBase : RoadSpecificViewModelBase
    {
        #region Properties

        private string _firstTabLabel;
        public string FirstTabLabel
        {
            get { return _firstTabLabel; }
            set
            {
                // string.Equals compares text, so setting the same label again raises nothing.
                if (string.Equals(_firstTabLabel, value))
                    return;
                _firstTabLabel = value;
                RaisePropertyChanged(nameof(FirstTabLabel));
            }
        }

        private string _secondTabLabel;
        public string SecondTabLabel
        {
            get { return _secondTabLabel; }
            set
            {
                if (string.Equals(_secondTabLabel, value))
                    return;
                _secondTabLabel = value;
                RaisePropertyChanged(nameof(SecondTabLabel));
            }
        }

        private List<object> _forwardRoadSegmentDataHolderList;
        public List<object> ForwardRoadSegmentDataHolderList
        {
            get { return _forwardRoadSegmentDataHolderList; }
            set
            {
                // List equality here is by reference: a new list with the same contents raises a
                // change, while editing the items of the current list raises nothing.
                if (Equals(_forwardRoadSegmentDataHolderList, value))
                    return;
                _forwardRoadSegmentDataHolderList = value;
                RaisePropertyChanged(nameof(ForwardRoadSegmentDataHolderList));
            }
        }

        private List<object> _backwardRoadSegmentDataHolderList;
        public List<object> BackwardRoadSegmentDataHolderList
        {
            get { return _backwardRoadSegmentDataHolderList; }
            set
            {
                if (Equals(_backwardRoadSegmentDataHolderList, value))
                    return;
                _backwardRoadSegmentDataHolderList = value;
                RaisePropertyChanged(nameof(BackwardRoadSegmentDataHolderList));
            }
        }

        /// <summary>
        /// One list of segment holders for each direction, in the server's order.
        /// </summary>
        public ObservableCollection<List<BehaviorItemHolder<Segment>>> DirectionSegmentItemsHolderCollection { get; } =
            new ObservableCollection<List<BehaviorItemHolder<Segment>>>();

        /// <summary>
        /// Nothing here sets this command, so it stays null until a derived screen or caller
        /// assigns it.
        /// </summary>
        public IMvxCommand SelectedItem { get; set; }

        #endregion
    }
}
