using MvvmCross.Plugins.Messenger;

namespace ColoradoRoads.Messages
{
    /// <summary>
    /// Asks the view to play a video modally; the sender is the video address.
    /// </summary>
    public class ShowVideoModallyMessage : MvxMessage
    {
        public ShowVideoModallyMessage(object sender) : base(sender)
        {
        }
    }
}
