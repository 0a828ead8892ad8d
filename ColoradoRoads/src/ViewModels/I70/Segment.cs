/*
 * Titled group of stickers with an IsExpanded flag that is kept out of JSON. The auto-properties
 * raise nothing themselves; callers announce changes through OnPropertyChanged.
 */
using System.Collections.Generic;
using MvvmCross.Plugins.Json;
using System.ComponentModel;
using Newtonsoft.Json;

namespace ColoradoRoads.ViewModels.I70
{
    [Preserve(AllMembers = true)]
    public class Segment : INotifyPropertyChanged
    {
        [JsonIgnore]
        public bool IsExpanded { get; set; }
        public string Title { get; set; }
        public List<Sticker> Items { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the delegate first, so an unsubscribe between the null check and the call
            // cannot leave it null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
