/*
 * Holds the progress of one file transfer. It keeps byte counts that derive a whole-number
 * percentage, a status text, a time-left text, start and end times, and a history of speed
 * readings averaged on demand. Setting BytesLoaded recomputes the percentage, and every Speed
 * assignment is kept for AverageSpeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreTor.BLL.Net
{
    public class FileTransferProgress
    {

        private string _status;
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private long _bytesTotal;
        public long BytesTotal
        {
            get { return _bytesTotal; }
            set { _bytesTotal = value; }
        }

        private long _bytesLoaded;
        public long BytesLoaded
        {
            get { return _bytesLoaded; }
            set
            {
                _bytesLoaded = value;
                try
                {
                    // Both counts must be positive, so the percentage keeps its old value until
                    // the total is known. With 500 of 2000 bytes, 500 * 100 / 2000 gives 25, and
                    // integer division makes 1999 of 2000 read 99.
                    if ((_bytesLoaded > 0) && (_bytesTotal > 0))
                    {
                        // This writes the field directly, so byte changes never update
                        // PercentChanged.
                        _percent = (_bytesLoaded * 100) / _bytesTotal;
                    }
                }
                catch (Exception) { }
            }
        }

        private long _percent;
        public long Percent
        {
            get { return _percent; }
            set
            {
                // Compares with the previous value, so setting the same percent twice in a row
                // leaves PercentChanged false.
                _percentChanged = (value != _percent);
                _percent = value;
            }
        }

        private double _speed;
        public double Speed
        {
            get
            {
                return _speed;
            }
            set
            {
                _speed = value;
                // Every reading is kept, so the list grows with each assignment for the life of
                // the object.
                _speedList.Add(value);
            }
        }

        private string _estimatedTimeLeft;
        public string EstimatedTimeLeft
        {
            get { return _estimatedTimeLeft; }
            set { _estimatedTimeLeft = value; }
        }

        private DateTime _transferStart;
        public DateTime TransferStart
        {
            get { return _transferStart; }
            set { _transferStart = value; }
        }

        private DateTime _transferEnd;
        public DateTime TransferEnd
        {
            get { return _transferEnd; }
            set { _transferEnd = value; }
        }

        private bool _percentChanged;
        public bool PercentChanged
        {
            get
            {
                return _percentChanged;
            }
        }

        /// <summary>
        /// Mean of every speed ever set, not of a recent window: readings 100, 200 and 300 give
        /// 200, and no readings give 0.
        /// </summary>
        public double AverageSpeed
        {
            get
            {
                try
                {
                    double speed = 0;
                    if (_speedList.Count > 0)
                    {
                        double sum = 0;
                        foreach (double sp in _speedList)
                        {
                            sum += sp;
                        }
                        speed = (sum / _speedList.Count);
                    }
                    return speed;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        private List<double> _speedList = new List<double>();

        public FileTransferProgress()
        {
            // The start time defaults to local time at construction, so build the object when the
            // transfer begins.
            _transferStart = System.DateTime.Now;
        }

        public FileTransferProgress(long bytesTotal)
        {
            _bytesTotal = bytesTotal;
            _transferStart = System.DateTime.Now;
        }

    }
}
