namespace BrireRex.SmsProtocols.Gsm.Pdus.Types
{
    /// <summary>
    /// Alphabet values of the general data coding group (bits 3-2 of the DCS).
    /// </summary>
    static class DataCodingAlphabet
    {
        public const byte DefaultAlphabet = 0;
    }
}
