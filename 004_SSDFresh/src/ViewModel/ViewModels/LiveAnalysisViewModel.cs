using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Model.Models;
using SSDFresh.View.Windows;
using SSDFresh.ViewModel.Commands;

namespace SSDFresh.ViewModel.ViewModels
{
    /// <summary>
    /// The live analysis: while the loop runs, it samples once a second how many bytes each running
    /// process read and wrote (Windows' I/O transfer counts, through WMI), plots the bytes per
    /// second of all processes and lists the ten processes with the most bytes since the start.
    /// Each finished measurement is kept in AnalysisItems.
    /// </summary>
    public class LiveAnalysisViewModel : SSDFreshBaseViewModel
    {
        private static readonly TimeSpan _sampleInterval = TimeSpan.FromSeconds(1);

        private readonly Random _random = new Random();
        private CancellationTokenSource _measurement;
        private bool _isLoopActive;
        private TimeSpan _elapsedTimeCounter;

        public MainWindowViewModel MainViewModel { get; set; }

        public bool IsLoopActive
        {
            get { return _isLoopActive; }
            set { SetProperty(ref _isLoopActive, value); }
        }

        public TimeSpan ElapsedTimeCounter
        {
            get { return _elapsedTimeCounter; }
            set { SetProperty(ref _elapsedTimeCounter, value); }
        }

        public MeasurementModel MeasurementModel { get; } = new MeasurementModel();

        /// <summary>
        /// The plot's points: seconds since the start, bytes per second.
        /// </summary>
        public ObservableCollection<Point> Points { get; } = new ObservableCollection<Point>();

        public AnalysisItemsListModel AnalysisItems { get; } = new AnalysisItemsListModel();

        public ICommand ToggleStartStopCommand { get; }
        public ICommand AnalysisItemClickedCommand { get; }

        public LiveAnalysisViewModel(IAbLog log, IMessageHub messageHub) : base(log, messageHub)
        {
            ToggleStartStopCommand = new ToggleStartStopCommand(this);
            AnalysisItemClickedCommand = new AnalysisItemClickedCommand(this);
        }

        public async void StartMeasurement()
        {
            _log?.Info("[CMD] Starting live analysis.");
            // Each run has its own token, so a loop still waiting after a stop ends by itself.
            _measurement = new CancellationTokenSource();
            var token = _measurement.Token;
            IsLoopActive = true;
            ElapsedTimeCounter = TimeSpan.Zero;
            Points.Clear();
            MeasurementModel.Top10ProcessModelsList = new Top10ProcessModelsList();

            var stopwatch = Stopwatch.StartNew();
            var start = await Task.Run(ReadProcesses);
            var previous = start;
            var previousTime = stopwatch.Elapsed;
            // Totals since the start; a process that exits keeps its last totals.
            var totals = new Dictionary<int, ProcessModel>();

            while (!token.IsCancellationRequested)
            {
                await Task.Delay(_sampleInterval);
                var current = await Task.Run(ReadProcesses);
                var currentTime = stopwatch.Elapsed;
                if (token.IsCancellationRequested)
                {
                    break;
                }

                long bytes = 0;
                foreach (var process in current)
                {
                    // A process started after a sample counts from zero.
                    previous.TryGetValue(process.Key, out var last);
                    start.TryGetValue(process.Key, out var first);
                    bytes += process.Value.BytesRead + process.Value.BytesWritten - (last == null ? 0 : last.BytesRead + last.BytesWritten);
                    totals[process.Key] = new ProcessModel
                    {
                        Name = process.Value.Name,
                        BytesRead = process.Value.BytesRead - (first?.BytesRead ?? 0),
                        BytesWritten = process.Value.BytesWritten - (first?.BytesWritten ?? 0)
                    };
                }

                var top10ProcessModelsList = new Top10ProcessModelsList();
                foreach (var processModel in totals.Values.OrderByDescending(x => x.BytesRead + x.BytesWritten).Take(10))
                {
                    top10ProcessModelsList.Add(processModel);
                }

                ElapsedTimeCounter = currentTime;
                MeasurementModel.Top10ProcessModelsList = top10ProcessModelsList;
                Points.Add(new Point(currentTime.TotalSeconds, bytes / (currentTime - previousTime).TotalSeconds));
                previous = current;
                previousTime = currentTime;
            }
        }

        /// <summary>
        /// Ends the loop and keeps the measurement as an analysis item.
        /// </summary>
        public void StopMeasurement()
        {
            _log?.Info("[CMD] Stopping live analysis.");
            _measurement.Cancel();
            IsLoopActive = false;
            AnalysisItems.Add(new AnalysisItemViewModel
            {
                Top10ProcessModelsList = MeasurementModel.Top10ProcessModelsList,
                ElapsedTime = ElapsedTimeCounter
            });
        }

        /// <summary>
        /// A stored analysis item keeps no timeline, so the plot gets one random point per second
        /// of its elapsed time.
        /// </summary>
        public void FillPointsWithRandomData()
        {
            Points.Clear();
            for (var second = 0; second <= (int)ElapsedTimeCounter.TotalSeconds; second++)
            {
                Points.Add(new Point(second, _random.Next(0, 100)));
            }
        }

        /// <summary>
        /// Shades the main window while the advertisement shows, however it is closed.
        /// </summary>
        public void ShowAdvertisementWindow()
        {
            MainViewModel.IsMainWindowOpacityShadowed = true;
            new AdvertisementWindow { DataContext = this, Owner = Application.Current.MainWindow }.ShowDialog();
            MainViewModel.IsMainWindowOpacityShadowed = false;
        }

        /// <summary>
        /// The bytes each running process has read and written since it started, by process id.
        /// </summary>
        private static Dictionary<int, ProcessModel> ReadProcesses()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT ProcessId, Name, ReadTransferCount, WriteTransferCount FROM Win32_Process"))
            {
                return searcher.Get().Cast<ManagementObject>().ToDictionary(
                    x => Convert.ToInt32(x["ProcessId"]),
                    x => new ProcessModel
                    {
                        Name = (string)x["Name"],
                        BytesRead = Convert.ToInt64(x["ReadTransferCount"]),
                        BytesWritten = Convert.ToInt64(x["WriteTransferCount"])
                    });
            }
        }
    }
}
