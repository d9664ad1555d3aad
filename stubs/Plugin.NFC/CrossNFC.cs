// Stands in for Plugin.NFC (package not served): the reader's tags come from the host, which
// presents a TagInfo (serial number and NDEF records); publishing writes the records onto it.
using System;
using System.Linq;
using System.Text;

namespace Plugin.NFC
{
    public delegate void NfcStatusChangedEventHandler(bool isEnabled);
    public delegate void TagDiscoveredEventHandler(ITagInfo tagInfo, bool format);
    public delegate void NdefMessagePublishedEventHandler(ITagInfo tagInfo);
    public delegate void NdefMessageReceivedEventHandler(ITagInfo tagInfo);
    public delegate void TagListeningStatusChangedEventHandler(bool isListening);

    public interface INFC
    {
        bool IsAvailable { get; }
        bool IsEnabled { get; }
        bool IsWritingTagSupported { get; }
        event NfcStatusChangedEventHandler OnNfcStatusChanged;
        event TagDiscoveredEventHandler OnTagDiscovered;
        event NdefMessagePublishedEventHandler OnMessagePublished;
        event NdefMessageReceivedEventHandler OnMessageReceived;
        event TagListeningStatusChangedEventHandler OnTagListeningStatusChanged;
        event EventHandler OniOSReadingSessionCancelled;
        void SetConfiguration(NfcConfiguration configuration);
        void StartListening();
        void StopListening();
        void StartPublishing(bool clearMessage = false);
        void StopPublishing();
        void PublishMessage(ITagInfo tagInfo, bool makeReadOnly = false);
        void ClearMessage(ITagInfo tagInfo);
    }

    public static class CrossNFC
    {
        public static INFC Current { get; } = new NFCImplementation();
    }

    public class NFCImplementation : INFC
    {
        NfcConfiguration configuration = new NfcConfiguration();
        bool isListening, isWriting, isFormatting;
        TagInfo presentTag;
        bool isEnabled = true;

        /// <summary>
        /// Availability and writing support are true unless the host sets them, where the plugin
        /// reads both from the phone's NFC hardware.
        /// </summary>
        public bool IsAvailable { get; set; } = true;
        public bool IsWritingTagSupported { get; set; } = true;

        /// <summary>The host turns NFC off and on as the phone's settings would.</summary>
        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                OnNfcStatusChanged?.Invoke(value);
            }
        }

        public event NfcStatusChangedEventHandler OnNfcStatusChanged;
        public event TagDiscoveredEventHandler OnTagDiscovered;
        public event NdefMessagePublishedEventHandler OnMessagePublished;
        public event NdefMessageReceivedEventHandler OnMessageReceived;
        public event TagListeningStatusChangedEventHandler OnTagListeningStatusChanged;
        public event EventHandler OniOSReadingSessionCancelled;

        public void SetConfiguration(NfcConfiguration configuration) => this.configuration = configuration;

        public void StartListening()
        {
            isListening = true;
            OnTagListeningStatusChanged?.Invoke(true);
        }

        public void StopListening()
        {
            isListening = false;
            OnTagListeningStatusChanged?.Invoke(false);
        }

        public void StartPublishing(bool clearMessage = false)
        {
            if (!IsWritingTagSupported)
                throw new InvalidOperationException(configuration.Messages.NFCWritingNotSupported);
            isWriting = true;
            isFormatting = clearMessage;
        }

        public void StopPublishing()
        {
            isWriting = false;
            isFormatting = false;
        }

        /// <summary>
        /// Called by the host when the person holds a tag to the phone. While publishing the app
        /// is told a tag was found (to write it); while only listening it gets the tag's message.
        /// </summary>
        public void PresentTag(TagInfo tag)
        {
            if (!IsEnabled || !isListening)
                return;
            presentTag = tag;
            // The app gets a copy of the tag, so records it sets on that copy reach the held tag
            // only through PublishMessage or ClearMessage. A tag held up while NFC is off or
            // nothing listens is dropped with no event.
            var copy = new TagInfo(tag.SerialNumber, tag.Records?.ToArray()) { IsWritable = tag.IsWritable };
            if (isWriting)
                OnTagDiscovered?.Invoke(copy, isFormatting);
            else
                OnMessageReceived?.Invoke(copy);
        }

        public void PublishMessage(ITagInfo tagInfo, bool makeReadOnly = false) => Write(tagInfo, false, makeReadOnly);

        public void ClearMessage(ITagInfo tagInfo) => Write(tagInfo, true, false);

        void Write(ITagInfo tagInfo, bool clear, bool makeReadOnly)
        {
            if (presentTag == null || presentTag.SerialNumber != tagInfo?.SerialNumber)
                throw new InvalidOperationException(configuration.Messages.NFCErrorMissingTag);
            if (!presentTag.IsWritable)
                throw new InvalidOperationException(configuration.Messages.NFCErrorReadOnlyTag);
            if (!clear && (tagInfo.Records == null || tagInfo.Records.Length == 0))
                throw new InvalidOperationException(configuration.Messages.NFCErrorMissingTagInfo);
            // A well-known record is written as an NDEF text record: status byte, language, text.
            presentTag.Records = clear ? new NFCNdefRecord[0] : tagInfo.Records.Select(r => r.TypeFormat != NFCNdefTypeFormat.WellKnown ? r : new NFCNdefRecord
            {
                TypeFormat = r.TypeFormat,
                Payload = new[] { (byte)Language.Length }.Concat(Encoding.ASCII.GetBytes(Language)).Concat(r.Payload).ToArray()
            }).ToArray();
            presentTag.IsWritable = !makeReadOnly;
            // The caller's tagInfo takes the encoded records, so a text record read back after
            // publishing carries the status byte and language in front of its text.
            tagInfo.Records = presentTag.Records;
            OnMessagePublished?.Invoke(tagInfo);
        }

        string Language => configuration.DefaultLanguageCode ?? "en";
    }

    public interface ITagInfo
    {
        string SerialNumber { get; }
        bool IsSupported { get; }
        bool IsEmpty { get; }
        NFCNdefRecord[] Records { get; set; }
    }

    public class TagInfo : ITagInfo
    {
        public TagInfo(string serialNumber, NFCNdefRecord[] records = null)
        {
            SerialNumber = serialNumber;
            Records = records;
        }

        public string SerialNumber { get; }
        public bool IsWritable { get; set; } = true;
        /// <summary>
        /// Every tag here reports itself supported, whereas the plugin decides this from the tag's
        /// technology.
        /// </summary>
        public bool IsSupported => true;
        public bool IsEmpty => Records == null || Records.Length == 0 || Records.All(r => r.Payload == null || r.Payload.Length == 0);
        public NFCNdefRecord[] Records { get; set; }
    }

    public enum NFCNdefTypeFormat { Empty, WellKnown, Mime, Uri, External, Unknown, Unchanged, Reserved }

    public class NFCNdefRecord
    {
        public NFCNdefTypeFormat TypeFormat { get; set; }
        public byte[] Payload { get; set; }
    }

    public static class NFCUtils
    {
        public static byte[] EncodeToByteArray(string text) => Encoding.UTF8.GetBytes(text);
    }

    public class NfcConfiguration
    {
        public string DefaultLanguageCode { get; set; }
        public UserDefinedMessages Messages { get; set; } = new UserDefinedMessages();
    }

    public class UserDefinedMessages
    {
        public string NFCWritingNotSupported { get; set; } = "Writing NFC Tag is not supported on this device";
        public string NFCDialogAlertMessage { get; set; } = "Please hold your phone near a NFC tag";
        public string NFCErrorRead { get; set; } = "Read error. Please try again";
        public string NFCErrorEmptyTag { get; set; } = "Tag is empty";
        public string NFCErrorReadOnlyTag { get; set; } = "Tag is not writable";
        public string NFCErrorCapacityTag { get; set; } = "Tag's capacity is too low";
        public string NFCErrorMissingTag { get; set; } = "Tag is missing";
        public string NFCErrorMissingTagInfo { get; set; } = "No Tag Informations: nothing to write";
        public string NFCErrorNotSupportedTag { get; set; } = "Tag is not supported";
        public string NFCErrorNotCompliantTag { get; set; } = "Tag is not NDEF compliant";
        public string NFCErrorWrite { get; set; } = "Nothing to write";
        public string NFCSuccessRead { get; set; } = "Read Operation Successful";
        public string NFCSuccessWrite { get; set; } = "Write Operation Successful";
        public string NFCSuccessClear { get; set; } = "Clear Operation Successful";
    }
}
