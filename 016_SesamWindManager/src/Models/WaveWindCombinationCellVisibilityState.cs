/*
 * Records that group boolean flags with optional main and secondary wave data for one wave and
 * wind combination cell.
 */
using System.Collections.Generic;

namespace SesamWindManager.Models
{
    /// <summary>
    /// As a record, two instances are equal when all seven backing fields match. MainWave and
    /// SecondaryWave are compared through WaveData's own record equality.
    /// </summary>
    public record WaveWindCombinationCellVisibilityState
    {
        private bool _constrainedWaveHeight = false;
        private bool _constrainedWavePeriod = false;
        private bool _constrainedWaveTime = false;
        private bool _currentId = false;
        private WaveData? _mainWave = null;
        private WaveData? _secondaryWave = null;
        private bool _biSeaFound=false;

        public bool ConstrainedWaveHeight { get { return _constrainedWaveHeight; } set { _constrainedWaveHeight = value; } }
        public bool ConstrainedWavePeriod { get { return _constrainedWavePeriod; } set { _constrainedWavePeriod = value;} }
        public bool ConstrainedWaveTime { get { return _constrainedWaveTime; } set { _constrainedWaveTime = value;} }
        public bool CurrentId { get { return _currentId; } set { _currentId = value;} }
        public WaveData? MainWave { get { return _mainWave; } set { _mainWave = value; } }
        public WaveData? SecondaryWave { get { return _secondaryWave; } set { _secondaryWave = value; } }
        public bool BiSeaFound { get { return _biSeaFound; } set { _biSeaFound = value; } }

    }
    /// <summary>
    /// The SpectrumInformation dictionary is stored by reference, so record equality compares that
    /// reference, not the dictionary's entries.
    /// </summary>
    public record WaveData(bool MainWaveDirection, bool Seed, int IspectUserDefinedInFile, Dictionary<int, WaveSpectrumData> SpectrumInformation);
    public record WaveSpectrumData(bool Spectrum, bool WaveHeight, bool WavePeriod, bool PeakShape);
}
