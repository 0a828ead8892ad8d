/*
 * A messenger message that carries nothing but its sender, so subscribers react to its type alone.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace ColoradoRoads.Messages
{
    public class ShowImageModallyMessage : MvxMessage
    {
        public ShowImageModallyMessage(object sender) : base(sender)
        {
        }
    }
}
