/*
 * Exposes two Java interfaces to C#. One covers reading and writing several kinds of cards, and
 * the other covers key storage, encryption, MAC, RSA and authentication calls. Each member's
 * Register attribute gives three things: the Java method name, its JNI type descriptor, and a
 * connector naming a static handler on the matching Invoker class. That lets C# calls reach the
 * Java method and Java calls reach a managed implementation. Most members hand back the Java int
 * result unchanged. Both interfaces extend IJavaPeerable and IDisposable, so each instance wraps a
 * Java peer.
 */
using System;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard
{
    /// <summary>
    /// AIDL interface for managing basic card operations.
    /// </summary>
    [Register("com/zenvotra/pay/hardware/aidlv2/readcard/ReadCardOptV2", "", "Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker")]
    public interface IReadCardOptV2 : IInterface, IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// The descriptor reads as one int, two Java object references in the L...; form, and an
        /// int result. That is why this call takes the bean wrapper types rather than byte arrays.
        /// The handler name in the connector spells out the same signature, with slashes and
        /// semicolons turned into underscores.
        /// </summary>
        [Register("apduCommand", "(ILcom/zenvotra/pay/hardware/aidlv2/bean/ApduSendV2;Lcom/zenvotra/pay/hardware/aidlv2/bean/ApduRecvV2;)I", "GetApduCommand_ILcom_zenvotra_pay_hardware_aidlv2_bean_ApduSendV2_Lcom_zenvotra_pay_hardware_aidlv2_bean_ApduRecvV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int ApduCommand(int p0, global::Com.Zenvotra.Pay.Hardware.Aidlv2.Bean.ApduSendV2? p1, global::Com.Zenvotra.Pay.Hardware.Aidlv2.Bean.ApduRecvV2? p2);

        [Register("at24cReadData", "(II[B)I", "GetAt24cReadData_IIarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int At24cReadData(int p0, int p1, byte[]? p2);

        /// <summary>
        /// The descriptor "(I[B)I" means one int and one byte array in, and an int out.
        /// </summary>
        [Register("at24cWriteData", "(I[B)I", "GetAt24cWriteData_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int At24cWriteData(int p0, byte[]? p1);

        /// <summary>
        /// This call shares the descriptor "([BII)I" with At88scChangeKey. Here the byte array
        /// comes first and the two ints follow. C# parameter order follows the Java order exactly,
        /// so p0 is the array, unlike the AT88SC read and write calls, where the ints lead.
        /// </summary>
        [Register("at88scAuthKey", "([BII)I", "GetAt88scAuthKey_arrayBIIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int At88scAuthKey(byte[]? p0, int p1, int p2);

        [Register("at88scChangeKey", "([BII)I", "GetAt88scChangeKey_arrayBIIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int At88scChangeKey(byte[]? p0, int p1, int p2);

        /// <summary>
        /// The descriptor "(II)I" takes only ints and no buffer, so the whole result is the int
        /// return value.
        /// </summary>
        [Register("at88scGetRemainAuthCount", "(II)I", "GetAt88scGetRemainAuthCount_IIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int At88scGetRemainAuthCount(int p0, int p1);

        /// <summary>
        /// This is the only AT24C or AT88SC call with three leading ints. The descriptor "(III[B)I"
        /// maps p0, p1 and p2 to int and p3 to byte[].
        /// </summary>
        [Register("at88scReadData", "(III[B)I", "GetAt88scReadData_IIIarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int At88scReadData(int p0, int p1, int p2, byte[]? p3);

        [Register("at88scWriteData", "(II[B)I", "GetAt88scWriteData_IIarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int At88scWriteData(int p0, int p1, byte[]? p2);

        /// <summary>
        /// The descriptor "()V" means no arguments and no return value, so the caller gets no
        /// status back from this call. Compare CardOff, which returns an int.
        /// </summary>
        [Register("cancelCheckCard", "()V", "GetCancelCheckCardHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        void CancelCheckCard();

        [Register("cardOff", "(I)I", "GetCardOff_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int CardOff(int p0);

        /// <summary>
        /// This call also returns void, so it yields no status of its own. Its p1 is the only
        /// parameter in this interface typed as a Java callback interface, and the object passed
        /// must be bindable to the Java CheckCardCallbackV2 type.
        /// </summary>
        [Register("checkCard", "(ILcom/zenvotra/pay/hardware/aidlv2/readcard/CheckCardCallbackV2;I)V", "GetCheckCard_ILcom_zenvotra_pay_hardware_aidlv2_readcard_CheckCardCallbackV2_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        void CheckCard(int p0, global::Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.ICheckCardCallbackV2? p1, int p2);

        /// <summary>
        /// The descriptor "(I)I" takes one int and returns one int, with no buffer involved.
        /// </summary>
        [Register("getCardExistStatus", "(I)I", "GetGetCardExistStatus_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int GetCardExistStatus(int p0);

        /// <summary>
        /// The descriptor "(II[B)I" is identical to those of At24cReadData and At88scWriteData.
        /// Only the Java method name tells these calls apart at the JNI level.
        /// </summary>
        [Register("mifareAuth", "(II[B)I", "GetMifareAuth_IIarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int MifareAuth(int p0, int p1, byte[]? p2);

        /// <summary>
        /// MifareDecValue and MifareIncValue have the same "(I[B)I" descriptor and differ only in
        /// the Java method they reach. Swapping the two calls still compiles.
        /// </summary>
        [Register("mifareDecValue", "(I[B)I", "GetMifareDecValue_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int MifareDecValue(int p0, byte[]? p1);

        [Register("mifareIncValue", "(I[B)I", "GetMifareIncValue_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int MifareIncValue(int p0, byte[]? p1);

        /// <summary>
        /// The three MifarePlus calls share "(I[B[B)I": an int followed by two byte arrays. Because
        /// p1 and p2 have the same type, the compiler cannot catch them being passed in the wrong
        /// order.
        /// </summary>
        [Register("mifarePlusChangeBlockKey", "(I[B[B)I", "GetMifarePlusChangeBlockKey_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int MifarePlusChangeBlockKey(int p0, byte[]? p1, byte[]? p2);

        [Register("mifarePlusReadBlock", "(I[B[B)I", "GetMifarePlusReadBlock_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int MifarePlusReadBlock(int p0, byte[]? p1, byte[]? p2);

        [Register("mifarePlusWriteBlock", "(I[B[B)I", "GetMifarePlusWriteBlock_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int MifarePlusWriteBlock(int p0, byte[]? p1, byte[]? p2);

        [Register("mifareReadBlock", "(I[B)I", "GetMifareReadBlock_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int MifareReadBlock(int p0, byte[]? p1);

        /// <summary>
        /// The descriptor "([B)I" takes a single byte array and no int arguments.
        /// </summary>
        [Register("mifareUltralightCAuth", "([B)I", "GetMifareUltralightCAuth_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int MifareUltralightCAuth(byte[]? p0);

        [Register("mifareUltralightCReadData", "(I[B)I", "GetMifareUltralightCReadData_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int MifareUltralightCReadData(int p0, byte[]? p1);

        [Register("mifareUltralightCWriteData", "(I[B)I", "GetMifareUltralightCWriteData_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int MifareUltralightCWriteData(int p0, byte[]? p1);

        [Register("mifareWriteBlock", "(I[B)I", "GetMifareWriteBlock_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int MifareWriteBlock(int p0, byte[]? p1);

        /// <summary>
        /// SleAuthKey and SleChangeKey both take one byte array. Unlike the AT88SC key calls, they
        /// have no int parameters after the array.
        /// </summary>
        [Register("sleAuthKey", "([B)I", "GetSleAuthKey_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int SleAuthKey(byte[]? p0);

        [Register("sleChangeKey", "([B)I", "GetSleChangeKey_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int SleChangeKey(byte[]? p0);

        /// <summary>
        /// This call takes no arguments, unlike At88scGetRemainAuthCount, which needs two ints.
        /// </summary>
        [Register("sleGetRemainAuthCount", "()I", "GetSleGetRemainAuthCountHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int SleGetRemainAuthCount();

        [Register("sleReadData", "(II[B)I", "GetSleReadData_IIarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int SleReadData(int p0, int p1, byte[]? p2);

        /// <summary>
        /// The descriptor "(II[B)I" matches SleReadData, so the two calls are told apart only by
        /// their Java names.
        /// </summary>
        [Register("sleReadMemoryProtectionStatus", "(II[B)I", "GetSleReadMemoryProtectionStatus_IIarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int SleReadMemoryProtectionStatus(int p0, int p1, byte[]? p2);

        [Register("sleWriteData", "(I[B)I", "GetSleWriteData_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int SleWriteData(int p0, byte[]? p1);

        /// <summary>
        /// The descriptor "(II)I" means two ints in, an int out, and no buffer.
        /// </summary>
        [Register("sleWriteProtectionMemory", "(II)I", "GetSleWriteProtectionMemory_IIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int SleWriteProtectionMemory(int p0, int p1);

        /// <summary>
        /// The five exchange and transmit calls down to TransmitApduEx all use "(I[B[B)I". In each,
        /// p1 and p2 are both byte[], so their order must be kept by hand.
        /// </summary>
        [Register("smartCardExChangePASS", "(I[B[B)I", "GetSmartCardExChangePASS_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int SmartCardExChangePASS(int p0, byte[]? p1, byte[]? p2);

        [Register("smartCardExChangePASSNoLength", "(I[B[B)I", "GetSmartCardExChangePASSNoLength_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int SmartCardExChangePASSNoLength(int p0, byte[]? p1, byte[]? p2);

        [Register("smartCardExchange", "(I[B[B)I", "GetSmartCardExchange_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int SmartCardExchange(int p0, byte[]? p1, byte[]? p2);

        [Register("transmitApdu", "(I[B[B)I", "GetTransmitApdu_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int TransmitApdu(int p0, byte[]? p1, byte[]? p2);

        [Register("transmitApduEx", "(I[B[B)I", "GetTransmitApduEx_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2Invoker, PaySDK")]
        int TransmitApduEx(int p0, byte[]? p1, byte[]? p2);
    }
}

namespace Com.Zenvotra.Pay.Hardware.Aidlv2.Security
{
    /// <summary>
    /// AIDL interface for managing security operations.
    /// </summary>
    [Register("com/zenvotra/pay/hardware/aidlv2/security/SecurityOptV2", "", "Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker")]
    public interface ISecurityOptV2 : IInterface, IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// SecStatus is a read-only property because Java offers only getSecStatus, with descriptor
        /// "()I", and no matching setter.
        /// </summary>
        int SecStatus
        {
            // The attribute sits on the getter, since reading the property is what invokes the
            // Java method.
            [Register("getSecStatus", "()I", "GetGetSecStatusHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
            get;
        }

        /// <summary>
        /// TermStatus wraps getTermStatus, whose descriptor "()Ljava/lang/String;" returns a Java
        /// String. The nullable string type lets a null result through.
        /// </summary>
        string? TermStatus
        {
            [Register("getTermStatus", "()Ljava/lang/String;", "GetGetTermStatusHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
            get;
        }

        /// <summary>
        /// The descriptor "(II[B[B)I" means two ints, then two byte arrays, then an int result.
        /// </summary>
        [Register("calcMac", "(II[B[B)I", "GetCalcMac_IIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int CalcMac(int p0, int p1, byte[]? p2, byte[]? p3);

        [Register("calcMacDukpt", "(II[B[B)I", "GetCalcMacDukpt_IIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int CalcMacDukpt(int p0, int p1, byte[]? p2, byte[]? p3);

        /// <summary>
        /// The Ex variant adds one more leading int over CalcMacDukpt: "(III[B[B)I" versus
        /// "(II[B[B)I". Every later parameter shifts by one index.
        /// </summary>
        [Register("calcMacDukptEx", "(III[B[B)I", "GetCalcMacDukptEx_IIIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int CalcMacDukptEx(int p0, int p1, int p2, byte[]? p3, byte[]? p4);

        /// <summary>
        /// Here the ints and arrays alternate: int, byte[], int, byte[], byte[]. The compiler
        /// rejects swapping p1 with p2, which have different types, but not swapping p3 with p4,
        /// which are both arrays.
        /// </summary>
        [Register("dataDecrypt", "(I[BI[B[B)I", "GetDataDecrypt_IarrayBIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int DataDecrypt(int p0, byte[]? p1, int p2, byte[]? p3, byte[]? p4);

        [Register("dataDecryptDukpt", "(I[BI[B[B)I", "GetDataDecryptDukpt_IarrayBIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int DataDecryptDukpt(int p0, byte[]? p1, int p2, byte[]? p3, byte[]? p4);

        /// <summary>
        /// The descriptor "(II[BI[B[B)I" puts one extra int ahead of the DataDecryptDukpt layout.
        /// </summary>
        [Register("dataDecryptDukptEx", "(II[BI[B[B)I", "GetDataDecryptDukptEx_IIarrayBIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int DataDecryptDukptEx(int p0, int p1, byte[]? p2, int p3, byte[]? p4, byte[]? p5);

        /// <summary>
        /// The RSA data calls take a Java String first, mapped to a nullable string, and then an
        /// int and two byte arrays.
        /// </summary>
        [Register("dataDecryptRSA", "(Ljava/lang/String;I[B[B)I", "GetDataDecryptRSA_Ljava_lang_String_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int DataDecryptRSA(string? p0, int p1, byte[]? p2, byte[]? p3);

        /// <summary>
        /// DataEncrypt and DataDecrypt share the same descriptor, and the Java method name alone
        /// picks the direction.
        /// </summary>
        [Register("dataEncrypt", "(I[BI[B[B)I", "GetDataEncrypt_IarrayBIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int DataEncrypt(int p0, byte[]? p1, int p2, byte[]? p3, byte[]? p4);

        [Register("dataEncryptDukpt", "(I[BI[B[B)I", "GetDataEncryptDukpt_IarrayBIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int DataEncryptDukpt(int p0, byte[]? p1, int p2, byte[]? p3, byte[]? p4);

        [Register("dataEncryptDukptEx", "(II[BI[B[B)I", "GetDataEncryptDukptEx_IIarrayBIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int DataEncryptDukptEx(int p0, int p1, byte[]? p2, int p3, byte[]? p4, byte[]? p5);

        [Register("dataEncryptRSA", "(Ljava/lang/String;I[B[B)I", "GetDataEncryptRSA_Ljava_lang_String_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int DataEncryptRSA(string? p0, int p1, byte[]? p2, byte[]? p3);

        /// <summary>
        /// DukptCurrentKSN takes an int and a byte array. DukptGetInitKSN takes only a byte array,
        /// and DukptIncreaseKSN takes only an int.
        /// </summary>
        [Register("dukptCurrentKSN", "(I[B)I", "GetDukptCurrentKSN_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int DukptCurrentKSN(int p0, byte[]? p1);

        [Register("dukptGetInitKSN", "([B)I", "GetDukptGetInitKSN_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int DukptGetInitKSN(byte[]? p0);

        [Register("dukptIncreaseKSN", "(I)I", "GetDukptIncreaseKSN_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int DukptIncreaseKSN(int p0);

        [Register("encryptDataBySM4Key", "([B[B)I", "GetEncryptDataBySM4Key_arrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int EncryptDataBySM4Key(byte[]? p0, byte[]? p1);

        /// <summary>
        /// The descriptor "(IIILjava/lang/String;)I" means three ints and then a string, with an
        /// int result.
        /// </summary>
        [Register("generateRSAKeys", "(IIILjava/lang/String;)I", "GetGenerateRSAKeys_IIILjava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int GenerateRSAKeys(int p0, int p1, int p2, string? p3);

        /// <summary>
        /// Only this method and the TermStatus getter return a Java String in this interface. Every
        /// other member returns an int.
        /// </summary>
        [Register("getAuthStatus", "(I)Ljava/lang/String;", "GetGetAuthStatus_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        string? GetAuthStatus(int p0);

        [Register("getCertificate", "(I[B)I", "GetGetCertificate_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int GetCertificate(int p0, byte[]? p1);

        [Register("getKeyCheckValue", "(II[B)I", "GetGetKeyCheckValue_IIarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int GetKeyCheckValue(int p0, int p1, byte[]? p2);

        [Register("getRSAPrivateKey", "(I[B)I", "GetGetRSAPrivateKey_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int GetRSAPrivateKey(int p0, byte[]? p1);

        [Register("getRSAPublicKey", "(I[B)I", "GetGetRSAPublicKey_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int GetRSAPublicKey(int p0, byte[]? p1);

        [Register("getTUSNEncryptData", "(Ljava/lang/String;[B)I", "GetGetTUSNEncryptData_Ljava_lang_String_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int GetTUSNEncryptData(string? p0, byte[]? p1);

        [Register("getTerminalCertData", "([B[B)I", "GetGetTerminalCertData_arrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int GetTerminalCertData(byte[]? p0, byte[]? p1);

        /// <summary>
        /// At seven parameters, this is the longest signature here: a string, an int, two byte
        /// arrays, then three ints.
        /// </summary>
        [Register("injectCiphertextKey", "(Ljava/lang/String;I[B[BIII)I", "GetInjectCiphertextKey_Ljava_lang_String_IarrayBarrayBIIIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int InjectCiphertextKey(string? p0, int p1, byte[]? p2, byte[]? p3, int p4, int p5, int p6);

        /// <summary>
        /// InjectPlaintextKey has the same layout as InjectCiphertextKey but one fewer trailing
        /// int.
        /// </summary>
        [Register("injectPlaintextKey", "(Ljava/lang/String;I[B[BII)I", "GetInjectPlaintextKey_Ljava_lang_String_IarrayBarrayBIIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int InjectPlaintextKey(string? p0, int p1, byte[]? p2, byte[]? p3, int p4, int p5);

        [Register("readTerminalPuk", "([B)I", "GetReadTerminalPuk_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int ReadTerminalPuk(byte[]? p0);

        [Register("removeRSAKey", "(I)I", "GetRemoveRSAKey_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int RemoveRSAKey(int p0);

        [Register("saveBaseKey", "(I[B)I", "GetSaveBaseKey_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SaveBaseKey(int p0, byte[]? p1);

        /// <summary>
        /// SaveCiphertextKey starts with an int, where InjectCiphertextKey starts with a string.
        /// Otherwise it follows the same array-then-ints shape with six parameters.
        /// </summary>
        [Register("saveCiphertextKey", "(I[B[BIII)I", "GetSaveCiphertextKey_IarrayBarrayBIIIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SaveCiphertextKey(int p0, byte[]? p1, byte[]? p2, int p3, int p4, int p5);

        /// <summary>
        /// The descriptor "(I[B[BIIILjava/lang/String;)I" matches SaveCiphertextKey plus one
        /// trailing string.
        /// </summary>
        [Register("saveCiphertextKeyRSA", "(I[B[BIIILjava/lang/String;)I", "GetSaveCiphertextKeyRSA_IarrayBarrayBIIILjava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SaveCiphertextKeyRSA(int p0, byte[]? p1, byte[]? p2, int p3, int p4, int p5, string? p6);

        /// <summary>
        /// The descriptor "(I[B[B[BII)I" carries three byte arrays in a row, the most of any call
        /// here. The compiler cannot catch p1, p2 and p3 being passed out of order.
        /// </summary>
        [Register("saveKeyDukpt", "(I[B[B[BII)I", "GetSaveKeyDukpt_IarrayBarrayBarrayBIIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SaveKeyDukpt(int p0, byte[]? p1, byte[]? p2, byte[]? p3, int p4, int p5);

        [Register("savePlaintextKey", "(I[B[BII)I", "GetSavePlaintextKey_IarrayBarrayBIIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SavePlaintextKey(int p0, byte[]? p1, byte[]? p2, int p3, int p4);

        /// <summary>
        /// The descriptor "(I[BI)I" means an int, a byte array, and then another int.
        /// </summary>
        [Register("saveRSAKey", "(I[BI)I", "GetSaveRSAKey_IarrayBIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SaveRSAKey(int p0, byte[]? p1, int p2);

        /// <summary>
        /// SaveTR31Key puts its byte array first, followed by two ints.
        /// </summary>
        [Register("saveTR31Key", "([BII)I", "GetSaveTR31Key_arrayBIIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SaveTR31Key(byte[]? p0, int p1, int p2);

        [Register("saveTerminalKey", "([B[B)I", "GetSaveTerminalKey_arrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SaveTerminalKey(byte[]? p0, byte[]? p1);

        /// <summary>
        /// SetTermStatus takes no arguments, so it cannot act as a setter for TermStatus, which
        /// would need a String parameter. It therefore stays a plain method, and TermStatus stays
        /// read-only.
        /// </summary>
        [Register("setTermStatus", "()I", "GetSetTermStatusHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SetTermStatus();

        [Register("signingRSA", "(Ljava/lang/String;I[B[B)I", "GetSigningRSA_Ljava_lang_String_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SigningRSA(string? p0, int p1, byte[]? p2, byte[]? p3);

        [Register("storeCertificate", "(I[B)I", "GetStoreCertificate_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int StoreCertificate(int p0, byte[]? p1);

        [Register("storeSM4Key", "([B)I", "GetStoreSM4Key_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int StoreSM4Key(byte[]? p0);

        [Register("sysConfirmAuth", "([B)I", "GetSysConfirmAuth_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SysConfirmAuth(byte[]? p0);

        /// <summary>
        /// The leading B in "(BILjava/lang/String;[B)I" is Java's signed byte, so p0 is an sbyte in
        /// the range -128 to 127. For example, the bit pattern 0x80 is passed as
        /// unchecked((sbyte)0x80), which equals -128.
        /// </summary>
        [Register("sysRequestAuth", "(BILjava/lang/String;[B)I", "GetSysRequestAuth_BILjava_lang_String_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int SysRequestAuth(sbyte p0, int p1, string? p2, byte[]? p3);

        [Register("verifyApkSign", "([B[B)I", "GetVerifyApkSign_arrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int VerifyApkSign(byte[]? p0, byte[]? p1);

        /// <summary>
        /// This call's descriptor "(III[B[B)I" is identical to that of CalcMacDukptEx.
        /// </summary>
        [Register("verifyMacDukptEx", "(III[B[B)I", "GetVerifyMacDukptEx_IIIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int VerifyMacDukptEx(int p0, int p1, int p2, byte[]? p3, byte[]? p4);

        /// <summary>
        /// The descriptor "(Ljava/lang/String;[B[B[B)I" means a string followed by three byte
        /// arrays, none of which the type system can tell apart.
        /// </summary>
        [Register("verifySignatureRSA", "(Ljava/lang/String;[B[B[B)I", "GetVerifySignatureRSA_Ljava_lang_String_arrayBarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2Invoker, PaySDK")]
        int VerifySignatureRSA(string? p0, byte[]? p1, byte[]? p2, byte[]? p3);
    }
}
