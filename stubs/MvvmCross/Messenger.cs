// Stand-in for the MvvmCross 5 Messenger plugin (not served by any registry here): delivers each
// published message to the subscribers of its type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _dispose;

        public MvxSubscriptionToken(Action dispose)
        {
            _dispose = dispose;
        }

        public void Dispose() => _dispose();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly List<KeyValuePair<Type, Action<MvxMessage>>> _subscriptions = new List<KeyValuePair<Type, Action<MvxMessage>>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            // The delivery action is held strongly here, so a subscription lasts until its token
            // is disposed, even if the token is dropped. MvvmCross holds subscriptions weakly by
            // default, so there a dropped token ends delivery once it is collected.
            var subscription = new KeyValuePair<Type, Action<MvxMessage>>(typeof(TMessage), message => deliveryAction((TMessage)message));
            lock (_subscriptions)
            {
                _subscriptions.Add(subscription);
            }

            return new MvxSubscriptionToken(() =>
            {
                lock (_subscriptions)
                {
                    _subscriptions.Remove(subscription);
                }
            });
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<KeyValuePair<Type, Action<MvxMessage>>> receivers;
            lock (_subscriptions)
            {
                receivers = _subscriptions.Where(s => s.Key.IsInstanceOfType(message)).ToList();
            }

            receivers.ForEach(s => s.Value(message));
        }
    }
}
