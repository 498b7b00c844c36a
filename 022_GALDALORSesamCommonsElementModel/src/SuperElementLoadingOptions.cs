using GALDALOR.Sesam.Commons.IO;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    using System;
    using SifReader = GALDALOR.Sesam.Commons.IO.SifReader;

    /// <summary>
    /// Provides options for loading a super element
    /// </summary>
    public class SuperElementLoadingOptions
    {
        /// <summary>
        /// If <see langword="true" />, do not read sets from the imported file unless needed for other purposes.
        /// </summary>
        public bool IgnoreSets { get; set; }

        /// <summary>
        /// Allows for providing progress information when the content is loaded
        /// </summary>
        public EventHandler<SifReader.ReadProgressEventArgs> ProgressChanged { get; set; }

        /// <summary>
        /// <para>
        /// A handler with information about errors occuring throughout the loading
        /// </para>
        /// <para>
        /// Note that this is only invoked if <see cref="ThrowExceptionOnError" /> is set to
        /// <see langword="false" />
        /// </para>
        /// </summary>
        public EventHandler<ErrorArgs> ErrorHandler { get; set; }

        /// <summary>
        /// <para>
        /// If <see langword="true" />, errors occuring will throw an exception and force the parsing to stop.
        /// </para>
        /// <para>
        /// If <see langword="false" />, errors occurring will be reported
        /// using <see cref="ErrorHandler" />.  Any data structures to where the error pertains are excluded,
        /// e.g. if there is an error parsing a triangle in a group of 2D elements, the
        /// triangle will be skipped and the elements will be added without it.
        /// </para>
        /// </summary>
        public bool ThrowExceptionOnError { get; set; }

        /// <summary>
        /// Routes a loading error either to an exception or to the error handler, depending on
        /// ThrowExceptionOnError. The format string and arguments are passed through unchanged, so
        /// they must match as for string.Format.
        /// </summary>
        internal void ReportError(SifCard card, string format, params object[] args)
        {
            // When throwing, the handler is never called, so a caller sees each error exactly one
            // way.
            if (ThrowExceptionOnError)
            {
                throw new SuperElementException(card, format, args);
            }

            string msg = string.Format(format, args);
            // With no handler attached and throwing disabled, the error is dropped silently and
            // loading continues.
            ErrorHandler?.Invoke(this, new ErrorArgs(msg, card));
        }
    }
}
