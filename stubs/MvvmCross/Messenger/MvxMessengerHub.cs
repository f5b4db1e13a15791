// Stand-in for MvvmCross.Plugin.Messenger (not served here): a working in-process messenger.
// Subscriptions are weak by default: they live as long as their token is kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        readonly Action _disposeMe;
        readonly object[] _dependentObjects;

        public MvxSubscriptionToken(Guid id, Action disposeMe, params object[] dependentObjects)
        {
            Id = id;
            _disposeMe = disposeMe;
            _dependentObjects = dependentObjects;
        }

        public Guid Id { get; }

        public void Dispose()
        {
            _disposeMe();
        }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage;

        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage;

        void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        readonly object _lock = new object();
        readonly Dictionary<Type, Dictionary<Guid, Subscription>> _subscriptions = new Dictionary<Type, Dictionary<Guid, Subscription>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage
        {
            var id = Guid.NewGuid();
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var ofType))
                {
                    _subscriptions[typeof(TMessage)] = ofType = new Dictionary<Guid, Subscription>();
                }
                ofType[id] = new Subscription(deliveryAction, reference);
            }
            return new MvxSubscriptionToken(id, () => Unsubscribe(typeof(TMessage), id), deliveryAction);
        }

        /// <summary>
        /// There is no UI thread here: delivery happens at once, as with Subscribe.
        /// </summary>
        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage
        {
            return Subscribe(deliveryAction, reference);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionToken) where TMessage : MvxMessage
        {
            Unsubscribe(typeof(TMessage), subscriptionToken.Id);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<KeyValuePair<Guid, Subscription>> current;
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var ofType))
                {
                    return;
                }
                current = ofType.ToList();
            }
            foreach (var pair in current)
            {
                if (pair.Value.Action is Action<TMessage> action)
                {
                    action(message);
                }
                else
                {
                    Unsubscribe(typeof(TMessage), pair.Key);
                }
            }
        }

        void Unsubscribe(Type messageType, Guid id)
        {
            lock (_lock)
            {
                if (_subscriptions.TryGetValue(messageType, out var ofType))
                {
                    ofType.Remove(id);
                }
            }
        }

        class Subscription
        {
            readonly Delegate _strong;
            readonly WeakReference<Delegate> _weak;

            public Subscription(Delegate action, MvxReference reference)
            {
                if (reference == MvxReference.Strong)
                {
                    _strong = action;
                }
                else
                {
                    _weak = new WeakReference<Delegate>(action);
                }
            }

            /// <summary>
            /// Null once a weakly held action has been collected.
            /// </summary>
            public Delegate Action => _strong ?? (_weak.TryGetTarget(out var action) ? action : null);
        }
    }
}
