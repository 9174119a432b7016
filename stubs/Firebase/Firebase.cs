// Stand-in for the Firebase SDK (Firebase app, Analytics and Cloud Messaging). It is a stand-in: the
// dependencies are always available, analytics calls are only logged, and a message reaches
// FirebaseMessaging.MessageReceived only when a test delivers it with StandInDeliverMessage, as the
// push service would.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    /// <summary>
    /// Only two of the SDK's statuses are declared here; the SDK's enum has others too, such as
    /// UnavailableMissing and UnavailableUpdaterequired.
    /// </summary>
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public class FirebaseApp
    {
        public static DependencyStatus CheckDependencies()
        {
            return DependencyStatus.Available;
        }

        /// <summary>
        /// Finishes at once and does nothing. On Android the SDK's task tries to bring Google Play
        /// services up to date.
        /// </summary>
        public static Task FixDependenciesAsync()
        {
            return Task.CompletedTask;
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventAppOpen = "app_open";
        public const string UserPropertySignUpMethod = "sign_up_method";

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Debug.Log("FirebaseAnalytics.SetAnalyticsCollectionEnabled: " + enabled);
        }

        public static void SetUserProperty(string name, string property)
        {
            Debug.Log("FirebaseAnalytics.SetUserProperty: " + name + " = " + property);
        }

        public static void SetUserId(string userId)
        {
            Debug.Log("FirebaseAnalytics.SetUserId: " + userId);
        }

        public static void LogEvent(string name)
        {
            Debug.Log("FirebaseAnalytics.LogEvent: " + name);
        }

        public static void LogEvent(string name, string parameterName, double parameterValue)
        {
            Debug.Log("FirebaseAnalytics.LogEvent: " + name + " (" + parameterName + " = " + parameterValue + ")");
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseNotification
    {
        public string Title { get; internal set; }
        public string Body { get; internal set; }
    }

    /// <summary>
    /// Only From and Notification exist here. The SDK's message also carries a Data dictionary and
    /// a MessageId, among other things.
    /// </summary>
    public class FirebaseMessage
    {
        public string From { get; internal set; }
        public FirebaseNotification Notification { get; internal set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; private set; }

        public MessageReceivedEventArgs(FirebaseMessage message)
        {
            Message = message;
        }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; private set; }

        public TokenReceivedEventArgs(string token)
        {
            Token = token;
        }
    }

    public static class FirebaseMessaging
    {
        private static readonly object sync = new object();
        private static EventHandler<MessageReceivedEventArgs> messageReceived;
        private static EventHandler<TokenReceivedEventArgs> tokenReceived;
        // What arrives while nobody listens waits for the first listener, as the SDK keeps it.
        private static readonly List<FirebaseMessage> pendingMessages = new List<FirebaseMessage>();
        private static string pendingToken;

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add
            {
                List<FirebaseMessage> waiting;
                lock (sync)
                {
                    messageReceived += value;
                    waiting = new List<FirebaseMessage>(pendingMessages);
                    pendingMessages.Clear();
                }
                foreach (FirebaseMessage message in waiting)
                {
                    value(null, new MessageReceivedEventArgs(message));
                }
            }
            remove
            {
                lock (sync)
                {
                    messageReceived -= value;
                }
            }
        }

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add
            {
                string waiting;
                lock (sync)
                {
                    tokenReceived += value;
                    waiting = pendingToken;
                    pendingToken = null;
                }
                if (waiting != null)
                {
                    value(null, new TokenReceivedEventArgs(waiting));
                }
            }
            remove
            {
                lock (sync)
                {
                    tokenReceived -= value;
                }
            }
        }

        // Stand-in only: the push service delivers a message. Without a title and a body it is a
        // data message, with no notification.
        public static void StandInDeliverMessage(string from, string title, string body)
        {
            FirebaseMessage message = new FirebaseMessage { From = from };
            if (title != null || body != null)
            {
                message.Notification = new FirebaseNotification { Title = title, Body = body };
            }
            EventHandler<MessageReceivedEventArgs> handler;
            lock (sync)
            {
                handler = messageReceived;
                if (handler == null)
                {
                    pendingMessages.Add(message);
                }
            }
            Debug.Log("FirebaseMessaging: message from " + from);
            if (handler != null)
            {
                handler(null, new MessageReceivedEventArgs(message));
            }
        }

        // Stand-in only: the push service registers the device and hands out its token.
        public static void StandInDeliverToken(string token)
        {
            EventHandler<TokenReceivedEventArgs> handler;
            lock (sync)
            {
                handler = tokenReceived;
                if (handler == null)
                {
                    pendingToken = token;
                }
            }
            if (handler != null)
            {
                handler(null, new TokenReceivedEventArgs(token));
            }
        }

        // Stand-in only: forgets the listeners and whatever waits for them.
        public static void StandInReset()
        {
            lock (sync)
            {
                messageReceived = null;
                tokenReceived = null;
                pendingMessages.Clear();
                pendingToken = null;
            }
        }
    }
}
