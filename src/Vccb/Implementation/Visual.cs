/*
 * Shows WinUI message dialogs for the Vccb layer and, after a connect error, lets the user start a
 * fresh logon. Both dialog paths are passed to UIDispatcher.ExecuteAsync and share the static
 * isVisible flag. A request made while a dialog is open is therefore dropped, not queued. The
 * screen-switching members throw NotSupportedException.
 */
using WelbeTix.Code;

using System.Diagnostics.CodeAnalysis;
using System;

using Microsoft.UI.Xaml.Controls;

using Vsn.Ng.Connections.Vtp;
using Vsn.Ng.Connections.Base;
using Vsn.Vccb.Session.Call;
using Vsn.Vccb.Session;
using Vsn.Vccb;

using Vsn.Ng;


namespace WelbeTix.Vccb.Implementation
{
    internal class Visual : Vsn.Vccb.IVisual
    {
        void IVisual.MessageBox(string Title, string Content)
        {
            UIDispatcher.ExecuteAsync(() =>
            {
                MessageBoxRT(Title, Content);
            });
        }

        /// <summary>
        /// Declared async void so it can await ShowAsync inside the dispatched lambda. isVisible is
        /// cleared once the dialog closes, whichever way it was closed.
        /// </summary>
        private async void MessageBoxRT(string Title, string Content)
        {
            bool ok = false;

            // WinUI allows only one open ContentDialog at a time; returning here keeps a second
            // ShowAsync from failing.
            if (isVisible == true)
                return;

            isVisible = true;

            ContentDialog dialog = new()
            {
                Title = Title,
                Content = Content,
                PrimaryButtonText = "OK"
            };
            dialog.PrimaryButtonClick += (sender, args) => ok = true;
            // ShowAsync needs a XamlRoot, and the main window's root anchors the dialog.
            dialog.XamlRoot = App.m_window.Content.XamlRoot;
            ContentDialogResult result = await dialog.ShowAsync();
            if (result == ContentDialogResult.None)
            {
                isVisible = false;
                return;
            }

            isVisible = false;
        }


        async void IVisual.ConnectErrorMessageBox(string Title, string Content)
        {
            async void handler()
            {
                if (isVisible == true)
                    return;

                isVisible = true;
                bool reconnect = false;
                ContentDialog dialog = new()
                {
                    Title = Title,
                    Content = Content,
                    PrimaryButtonText = "OK",
                    SecondaryButtonText = "Cancel"
                };
                dialog.PrimaryButtonClick += (sender, args) => reconnect = true;
                dialog.SecondaryButtonClick += (sender, args) => reconnect = false;
                dialog.XamlRoot = App.m_window?.Content?.XamlRoot;
                ContentDialogResult result = await dialog.ShowAsync();
                // Only the primary button sets reconnect, so Cancel or dismissing the dialog skips
                // the logon.
                if (reconnect == true)
                {
                    // The logon runs under the shared vsn.ng.synchronization lock, using the saved
                    // Username and PasswordHash.
                    lock (vsn.ng.synchronization)
                    {
                        using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
                        { vccb.account.Logon(Settings.Username, Settings.PasswordHash); }
                    }
                }
                isVisible = false;
            }
            UIDispatcher.ExecuteAsync(handler);
        }

        void IVisual.ShowMainScreen()
        {
            throw new NotSupportedException();
        }
        void IVisual.ShowActiveCallScreen(Voip call)
        {
            throw new NotSupportedException();
        }
        void IVisual.ShowActiveCallScreen(Callback call)
        {
            throw new NotSupportedException();
        }
        private Visual()
        {
        }
        internal static readonly Visual Instance = new();
        /// <summary>
        /// The flag is static, so every caller going through Instance shares it.
        /// </summary>
        private static bool isVisible = false;
    }
}
