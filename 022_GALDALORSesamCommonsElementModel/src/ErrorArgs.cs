/*
 * Event data pairing an error message with the SIF card it concerns. Both are set only in the
 * constructor.
 */
using System;
using GALDALOR.Sesam.Commons.IO;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    public class ErrorArgs : EventArgs
    {
        public ErrorArgs(string message, SifCard card)
        {
            this.Message = message;
            this.Card = card;
        }

        public SifCard Card { get; private set; }
        public string Message { get; private set; }
    }
}
