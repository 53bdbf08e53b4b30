// Stand-in for the Etcetera plugin (EtceteraManager, EtceteraBinding): keeps the native alert; a click is ClickAlertButton (a test's call).
using System;

public static class EtceteraManager
{
    public static event Action<string> alertButtonClickedEvent;

    // Test side: the user clicks the button with this label.
    public static void ClickAlertButton(string label)
    {
        if (alertButtonClickedEvent != null) alertButtonClickedEvent(label);
    }

    internal static void Reset() { alertButtonClickedEvent = null; }
}

public static class EtceteraBinding
{
    public static string lastAlertTitle, lastAlertMessage;
    public static string[] lastAlertButtons;

    public static void showAlertWithTitleMessageAndButtons(string title, string message, string[] buttons)
    {
        lastAlertTitle = title;
        lastAlertMessage = message;
        lastAlertButtons = buttons;
    }

    internal static void Reset() { lastAlertTitle = null; lastAlertMessage = null; lastAlertButtons = null; }
}
