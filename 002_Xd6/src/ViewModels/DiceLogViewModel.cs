using System.Collections.ObjectModel;
using System.Linq;
using Xd6.Lib.Models.Logs;
using Xd6.Lib.Repositories;
using Xamarin.Forms;

namespace Xd6.ViewModels
{
    /// <summary>
    /// Lists the dice log entries with the newest first, ordered by Date descending.
    /// </summary>
    public class DiceLogViewModel
    {
        ObservableCollection<LogEntry> _logEntries;
        DiceLogRepository _diceLogManager;
        public ObservableCollection<LogEntry> LogEntries
        {
            get => _logEntries;
            set => _logEntries = value;
        }

        public DiceLogViewModel()
        {
            _diceLogManager = new DiceLogRepository();
            _logEntries = new ObservableCollection<LogEntry>(_diceLogManager.GetEntries().OrderByDescending(x => x.Date));
        }

        /// <summary>
        /// A new Command is created on each get. It replaces the field with a freshly sorted
        /// collection, but raises no change notification, so a view still bound to the old
        /// collection does not see the refreshed entries.
        /// </summary>
        public Command RefreshLogs
        {
            get => new Command(() => _logEntries = new ObservableCollection<LogEntry>(_diceLogManager.GetEntries().OrderByDescending(x => x.Date)));
        }
    }
}
