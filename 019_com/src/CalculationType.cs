// CalculationType C# enum wrapper.  GENERATED FILE. DO NOT EDIT. 

/// <summary>
/// Various Bladed calculations.
/// </summary>

public enum CalculationType
{
        AllCalculationTypes = -5,

        AllTurbineSimulations = -4,

        AllSupportingCalculations = -3,

        AllPostProcessingCalculations = -2,

        Unknown = -1,

        WindTurbulence = 3,

        AerodynamicInformation = 4,

        PerformanceCoefficients = 5,

        SteadyPowerCurve = 6,

        SteadyOperationalLoads = 7,

        SteadyParkedLoads = 8,

        DynamicPowerCurve = 9,

        PowerProductionSimulation = 10,

        NormalStopSimulation = 11,

        EmergencyStopSimulation = 12,

        StartUpSimulation = 13,

        IdlingSimulation = 14,

        ParkedSimulation = 15,

        BasicStatistics = 16,

        FourierHarmonicsAnalysis = 17,

        PeriodicComponentAnalysis = 18,

        ExtremePredictionAnalysis = 19,

        AutoSpectralDensityAnalysis = 20,

        CrossSpectralDensityAnalysis = 21,

        ProbabilityDensityAnalysis = 22,

        PeakAnalysis = 23,

        LevelCrossingFrequencyAnalysis = 24,

        RainflowCycleAnalysis = 25,

        FatigueAnalysis = 26,

        AnnualEnergyYieldAnalysis = 27,

        ChannelCombination = 28,

        UltimateLoadsAnalysis = 29,

        UltimateLoadCasesAnalysis = 30,

        FlickerAnalysis = 31,

        EarthquakeGeneration = 32,

        ModelLinearisation = 33,

        ExtremeLoadExtrapolation = 35,

        ElectricalPerformance = 38,

        SeaState = 40,

        MooringStiffness = 41,

        UserDefined = 1000
};
