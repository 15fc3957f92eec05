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
    public class DiceLogViewModel : BaseViewModel
    {
        ObservableCollection<LogEntry> _logEntries;
        DiceLogRepository _diceLogManager;
        public ObservableCollection<LogEntry> LogEntries
        {
            get => _logEntries;
            set { _logEntries = value; OnPropertyChanged(); }
        }

        public DiceLogViewModel()
        {
            _diceLogManager = new DiceLogRepository();
            _logEntries = new ObservableCollection<LogEntry>(_diceLogManager.GetEntries().OrderByDescending(x => x.Date));
        }

        /// <summary>
        /// A new Command is created on each get. It replaces LogEntries with a freshly sorted
        /// collection, which the bound view is told of.
        /// </summary>
        public Command RefreshLogs
        {
            get => new Command(() => LogEntries = new ObservableCollection<LogEntry>(_diceLogManager.GetEntries().OrderByDescending(x => x.Date)));
        }
    }
}
