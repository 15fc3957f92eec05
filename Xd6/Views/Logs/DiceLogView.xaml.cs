/*
 * Shows one line of log text in a label and fades it in using the app's dice roll speed. The text
 * colour is picked from a fixed map keyed by log type, with the normal colour taken from the app
 * setting when the view is built.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Xd6.Views.Logs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DiceLogView : ContentView
    {
        public enum LogType
        {
            Normal,
            Positive,
            Negative
        }

        Dictionary<LogType , Color> LogValues;

        public List<Label> LogList { get; set; }
        public double FontSize
        {
            get => LogLabel.FontSize;
            set => LogLabel.FontSize = value;
        }
        public Color LabelColor { get; set; } = Color.White;
        public DiceLogView ()
        {
            InitializeComponent();

            // The hex colour is read once here; later changes to the setting or to LabelColor do
            // not reach the Normal entry below.
            LabelColor = Color.FromHex(((App)App.Current).LabelTextColour);

            LogValues = new Dictionary<LogType , Color>
            {
                [LogType.Normal] = LabelColor,
                [LogType.Positive] = Color.LawnGreen,
                [LogType.Negative] = Color.Red
            };
        }

        public void SetText(string text)
        {
            LogLabel.Text = text;
            LogLabel.TextColor = LogValues[LogType.Normal];
            // Opacity is not reset first, so a label already fully visible shows no fade; the fade
            // is also not awaited.
            LogLabel.FadeTo(1 , (uint)((App)App.Current).DiceRollSpeed);
        }

        public void SetText(string text, LogType type)
        {
            // Starting from 0 makes the fade to 1 visible each time this overload is called.
            LogLabel.Opacity = 0;
            LogLabel.Text = text;
            LogLabel.TextColor = LogValues[type];
            LogLabel.FadeTo(1 , (uint)((App)App.Current).DiceRollSpeed);
        }

        public void ClearText()
        {
            // Only the text is replaced; colour and opacity stay as the last SetText call left
            // them.
            LogLabel.Text = "Action:";
        }
    }
}
