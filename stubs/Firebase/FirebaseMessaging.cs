// A plain stand-in for Firebase Cloud Messaging (Firebase.Messaging): topics are recorded, no push message ever arrives.
using System;
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public static class FirebaseMessaging
    {
        static readonly List<string> topics = new List<string>();

        /// <summary>Never raised by the stand-in: there is no push service here.</summary>
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        /// <summary>Never raised by the stand-in: there is no push service here.</summary>
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public static void Subscribe(string topic) { if (!topics.Contains(topic)) topics.Add(topic); }

        /// <summary>The topics subscribed to so far.</summary>
        public static IList<string> Topics { get { return topics.AsReadOnly(); } }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token) { Token = token; }
        public string Token { get; private set; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
        public FirebaseMessage Message { get; private set; }
    }

    public sealed class FirebaseMessage
    {
        public string From { get; set; }
        public FirebaseNotification Notification { get; set; }
    }

    public sealed class FirebaseNotification
    {
        public string Body { get; set; }
    }
}
