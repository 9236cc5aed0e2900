/*
 * Declares the WCF contract for the preferences GUI, which extends the generic GUI service over
 * PreferencesConfig. It adds lookups for audio and video codecs, a full path, license activation
 * state, disabled addresses and available TTS voices. It also defines the extension number format
 * choices offered in the UI.
 */
using VeltaBex.GUI.Abstract;
using System.Collections.Generic;
using System.ServiceModel;

namespace ZenvoNo.GUI.General
{
    /// <summary>
    /// Each member's integer value equals its digit count, so casting gives the length; for
    /// example, (int)FourDigits is 4. Display names supply the UI labels.
    /// </summary>
    public enum ExtensionNumerFormat
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "N (1 digit)")]
        OneDigit = 1,
        [System.ComponentModel.DataAnnotations.Display(Name = "NN (2 digits)")]
        TwoDigits = 2,
        [System.ComponentModel.DataAnnotations.Display(Name = "NNN (3 digits)")]
        ThreeDigits = 3,
        [System.ComponentModel.DataAnnotations.Display(Name = "NNNN (4 digits)")]
        FourDigits = 4,
        [System.ComponentModel.DataAnnotations.Display(Name = "NNNNN (5 digits)")]
        FiveDigits = 5,
        [System.ComponentModel.DataAnnotations.Display(Name = "NNNNNN (6 digits)")]
        SixDigits = 6,
        [System.ComponentModel.DataAnnotations.Display(Name = "NNNNNNN (7 digits)")]
        SevenDigits = 7,
        [System.ComponentModel.DataAnnotations.Display(Name = "NNNNNNNN (8 digits)")]
        EightDigits = 8
    }

    [ServiceContract]
    internal interface IPreferencesGUIService : IGUIService<PreferencesConfig>
    {
        /// <summary>
        /// Both codec lookups return dictionaries that map integer keys to names.
        /// </summary>
        [OperationContract]
        Dictionary<int, string> GetAllAudioCodecs();

        [OperationContract]
        Dictionary<int, string> GetAllVideoCodecs();

        [OperationContract]
        string GetFullPath();

        [OperationContract]
        bool LicenseIsActivated();

        [OperationContract]
        List<string> GetDisabledAdresses();

        [OperationContract]
        List<string> GetAvailableTTSVoices();
    }
}
