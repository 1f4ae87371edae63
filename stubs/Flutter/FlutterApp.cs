/*
 * Stand-in for the Flutter side of the bridge (the app that embeds the view, a host that is not
 * rebuilt): it receives each message the view sends to Flutter and hands it to whoever listens.
 */
using System;

namespace Flutter
{
    public static class FlutterApp
    {
        public static event Action<string> MessageReceived;

        public static void PostMessage(string message)
        {
            MessageReceived?.Invoke(message);
        }
    }
}
