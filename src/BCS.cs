/*
 * Declares the managed entry points into the native BCS.dll library, whose names cover scanner
 * symbologies, barcode reading, keypad modes, LEDs, backlight, buzzer, power, suspend, WLAN and
 * Bluetooth settings. Every member is a static extern P/Invoke stub with no managed body or state.
 * The runtime loads the library and binds each export by name on first call, so a missing DLL or
 * export only shows up then, as an exception. Native results come back as return values, through
 * ref parameters, or written into StringBuilder or byte[] buffers that the caller allocates.
 */
using System;
using System.Runtime.InteropServices;

namespace BCD.net
{
    /// <summary>
    /// Every member is static, so the class is used without creating an instance.
    /// </summary>
    public class BCS
    {
        /// <summary>
        /// Native code writes both outputs into the two StringBuilder buffers. No length is passed,
        /// so each builder's Capacity is the buffer size the callee gets, and it must be raised to
        /// fit the longest value before the call.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern void BCS_GetHotKey(byte select1, System.Text.StringBuilder path1, System.Text.StringBuilder path2);
        /// <summary>
        /// The setter takes char arrays rather than strings or builders, and passes them with no
        /// length argument, unlike the buffers the matching getter fills.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern void BCS_SetHotKey(byte select1, char[] path1, char[] path2);

        /// <summary>
        /// Get and Set here are separate native calls with no managed caching between them, so a
        /// read always reflects what the library holds at that moment.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern int BCS_GetKeybdMessageKey();
        [DllImport("BCS.dll")]
        public static extern void BCS_SetKeybdMessageKey(int iVal);

        [DllImport("BCS.dll")]
        public static extern int BCS_GetTriggerTimeOut();
        [DllImport("BCS.dll")]
        public static extern void BCS_SetTriggerTimeOut(int iVal);

        [DllImport("BCS.dll")]
        public static extern int BCS_GetTCode();
        [DllImport("BCS.dll")]
        public static extern void BCS_SetTCode(int iVal);
        [DllImport("BCS.dll")]
        public static extern int BCS_GetBeepTimes();
        [DllImport("BCS.dll")]
        public static extern void BCS_SetBeepTimes(int iVal);

        /// <summary>
        /// EntryPoint names the actual DLL export; here it matches the managed name.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetPrefixCS")]
        public static extern void BCS_GetPrefixCS(System.Text.StringBuilder prefix);
        /// <summary>
        /// Managed BCS_SetPrefix binds to the export BCS_BCSetPrefix. Without this EntryPoint the
        /// runtime would look for an export named BCS_SetPrefix. Renaming the managed method is
        /// harmless, but the EntryPoint string must keep matching the DLL.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_BCSetPrefix")]
        public static extern void BCS_SetPrefix(char[] szVal);

        /// <summary>
        /// Like the prefix getter, this fills a caller-sized StringBuilder, so Capacity must be set
        /// large enough before the call.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_GetSuffixCS")]
        public static extern void BCS_GetSuffixCS(System.Text.StringBuilder suffix);
        /// <summary>
        /// Bound to export BCS_BCSetSuffix through EntryPoint, the same way as the prefix setter.
        /// </summary>
        [DllImport("BCS.dll", EntryPoint = "BCS_BCSetSuffix")]
        public static extern void BCS_SetSuffix(char[] szVal);

        /// <summary>
        /// Returns nothing to managed code; the serial number reaches callers only through
        /// BCS_GetSerialNoByte.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern void BCS_GetSerialNo();
        /// <summary>
        /// Yields one byte per call for index i, so callers loop over i to assemble the full value.
        /// The valid range of i is decided by the native side.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern byte BCS_GetSerialNoByte(Int32 i);

        [DllImport("BCS.dll")]
        public static extern byte BCS_GetWLANStatus();

        [DllImport("BCS.dll")]
        public static extern void BCS_SetWLANOnOff(bool OnOffWlan);
        /// <summary>
        /// The level is written into the caller's byte through ref, and the bool return is a
        /// separate result from that value.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetWLANSignal(ref byte SignalLevel);


        /// <summary>
        /// Same one-byte-per-index pattern as the serial number, for the two version values.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern byte BCS_GetLibVersionByte(Int32 i);
        [DllImport("BCS.dll")]
        public static extern byte BCS_GetBCSVersionByte(Int32 i);

        //symbol
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETUPCA();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETUPCE();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETUPCE1();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETEAN8();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETEAN13();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETBooklandEAN();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETCouponCode();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETCode128();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETUCCEAN128();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETISBT128();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETCode39();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETTriopticCode39();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETCode93();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETCode11();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETInterleaved2of5();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETDiscrete2of5();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETChinese2of5();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETCodabar();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETMSI();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETRSS14();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETRSSLimited();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GETRSSExpanded();

        /// <summary>
        /// Each symbology getter above has a same-named setter here. The getter reports the state
        /// as a bool, and the setter takes the new state as a bool.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern void BCS_SETUPCA(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETUPCE(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETUPCE1(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETEAN8(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETEAN13(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETBooklandEAN(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETCouponCode(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETCode128(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETUCCEAN128(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETISBT128(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETCode39(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETTriopticCode39(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETCode93(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETCode11(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETInterleaved2of5(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETDiscrete2of5(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETChinese2of5(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETCodabar(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETMSI(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETRSS14(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETRSSLimited(bool state);
        [DllImport("BCS.dll")]
        public static extern void BCS_SETRSSExpanded(bool state);


        /// <summary>
        /// The barcode LED takes a byte while the keypad LED takes a bool, so the barcode LED is
        /// not limited to two values at this boundary.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern void BCS_SetBCLed(byte LedStatus);
        [DllImport("BCS.dll")]
        public static extern void BCS_SetKPLed(bool LedStatus);
        [DllImport("BCS.dll")]
        public static extern void BCS_SetBKLight(System.Int32 light);
        [DllImport("BCS.dll")]
        public static extern System.Int32 BCS_GetBKLight();

        /// <summary>
        /// Both outputs come back through ref bytes, which C# requires to be assigned before the
        /// call. The bool return is separate from the two values.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetBatteryStatus(ref byte pACStatus, ref byte pBatteryPercentage);

        [DllImport("BCS.dll")]
        public static extern void BCS_GetMacaddr();
        /// <summary>
        /// MAC address bytes are read one per call by index, like the serial and version bytes.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern byte BCS_GetMacaddrByte(Int32 idxMac);
        /// <summary>
        /// select1 chooses which timeout is addressed. The getter writes its result through the ref
        /// uint, and both calls report their own bool result.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetBkLTimeOut(byte select1, ref uint value);
        [DllImport("BCS.dll")]
        public static extern bool BCS_SetBkLTimeOut(byte select1, uint value);

        /// <summary>
        /// BATorAC selects which suspend timeout is read or written, passed as a single byte.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetSuspendTimeOut(byte BATorAC, ref uint SuspendTimeout);
        [DllImport("BCS.dll")]
        public static extern bool BCS_SetSuspendTimeOut(byte BATorAC, uint SuspendTimeout);

        [DllImport("BCS.dll")]
        public static extern void BCS_SaveFnKeyFile();
        /// <summary>
        /// Returns an int from the native scan call; BCS_StopScanSE955 is the matching call that
        /// returns nothing.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern int BCS_BarcodeScanSE955();
        [DllImport("BCS.dll")]
        public static extern void BCS_StopScanSE955();

        [DllImport("BCS.dll")]
        public static extern bool BCS_InitBarcode();
        [DllImport("BCS.dll")]
        public static extern bool BCS_CloseBarcode();
        /// <summary>
        /// Data and type arrive in caller-allocated StringBuilder buffers whose Capacity must cover
        /// the longest result.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern void BCS_GetBarcodeDataCS(System.Text.StringBuilder data);
        [DllImport("BCS.dll")]
        public static extern void BCS_GetBarcodeTypeCS(System.Text.StringBuilder type);

        [DllImport("BCS.dll")]
        public static extern bool BCS_GetFnKey();
        [DllImport("BCS.dll")]
        public static extern bool BCS_SetFnKey(bool fnOnOff);
        [DllImport("BCS.dll")]
        public static extern byte BCS_GetAlphaKey();
        [DllImport("BCS.dll")]
        public static extern byte BCS_GetFN1Key();
        [DllImport("BCS.dll")]
        public static extern byte BCS_GetFN2Key();

        [DllImport("BCS.dll")]
        public static extern bool BCS_GetNumberMode();
        /// <summary>
        /// Unlike the alpha and function mode setters, this setter takes no keymode argument.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern bool BCS_SetNumberMode();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetAlphaMode();
        /// <summary>
        /// keymode is passed through as a byte; its meaning is defined by the native library.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern bool BCS_SetAlphaMode(byte keymode);
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetFuncMode();
        [DllImport("BCS.dll")]
        public static extern bool BCS_SetFuncMode(byte keymode);
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetFunc1Mode();
        [DllImport("BCS.dll")]
        public static extern bool BCS_SetFunc1Mode(byte keymode);
        [DllImport("BCS.dll")]
        public static extern byte BCS_GetEnableAlphaStatus();
        [DllImport("BCS.dll")]
        public static extern bool BCS_EnableAlphaKey(byte byValue);
        [DllImport("BCS.dll")]
        public static extern byte BCS_GetEnableFuncStatus();
        [DllImport("BCS.dll")]
        public static extern bool BCS_EnableFuncKey(byte byValue);
        [DllImport("BCS.dll")]
        public static extern byte BCS_GetEnableFunc1Status();
        [DllImport("BCS.dll")]
        public static extern bool BCS_EnableFunc1Key(byte byValue);

        [DllImport("BCS.dll")]
        public static extern byte BCS_GetCodeIDCharacter();
        [DllImport("BCS.dll")]
        public static extern void BCS_SetCodeIDCharacter(byte state);

        /// <summary>
        /// The window handle travels as a 32-bit uint, so an IntPtr handle must be converted before
        /// the call. BCS_DeregAPHandle takes no handle at all.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern bool BCS_RegAPHandle(uint hwndAP);
        [DllImport("BCS.dll")]
        public static extern bool BCS_DeregAPHandle();

        [DllImport("BCS.dll")]
        public static extern byte BCS_GetBlueToothStatus();
        [DllImport("BCS.dll")]
        public static extern bool BCS_SetBlueToothOnOff(bool OnOffBT);

        [DllImport("BCS.dll")]
        public static extern void BCS_WarmReset();

        [DllImport("BCS.dll")]
        public static extern Int32 BCS_GetWlanBeacons();

        [DllImport("BCS.dll")]
        public static extern Int32 BCS_GetWlanConnChannel();

        [DllImport("BCS.dll")]
        public static extern Int32 BCS_GetWLANSignaldbm();

        /// <summary>
        /// Reads the access point MAC address one byte per index, the same way as
        /// BCS_GetMacaddrByte.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern byte BCS_GetWlanAPMACAddress(Int32 indxMac);

        [DllImport("BCS.dll")]
        public static extern void BCS_OnSound();

        [DllImport("BCS.dll")]
        public static extern void BCS_WriteCurrentArgsToFlash();

        [DllImport("BCS.dll")]
        public static extern uint BCS_GetBuzzerPeriod();
        [DllImport("BCS.dll")]
        public static extern void BCS_SetBuzzerPeriod(uint dwBuzzerPeriod);
        /// <summary>
        /// Takes a signed Int32 duration, while the buzzer period getter and setter use uint.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern void BCS_PlaybackBuzzer(Int32 dwBuzzerTimeMs);

        [DllImport("BCS.dll")]
        public static extern void BCS_SetForceStop(bool state);
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetKeylockMode();
        /// <summary>
        /// The setter takes an Int32 while BCS_GetKeylockMode returns a bool.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern void BCS_SetKeylockMode(Int32 bSet);
        [DllImport("BCS.dll")]
        public static extern void BCS_DisablePowerKey(bool bDisable);
        [DllImport("BCS.dll")]
        public static extern void BCS_DisableTouch(bool bDisable);
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetDisablePowerKeyStatus();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetDisableTouchStatus();
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetBattEocStatus();

        /// <summary>
        /// The caller allocates client_IP. A byte[] is pinned for the call, so native writes land
        /// in it directly. No length is passed, so the array must be at least as large as the
        /// native side writes.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern bool BCS_GetWiFiIPAddress(byte[] client_IP); //----Return WI-FI Local IP Address

        [DllImport("BCS.dll")]
        public static extern byte BCS_SE955GetParameter(uint dwData);
        /// <summary>
        /// Takes a parameter number and a byte value and reports success. BCS_SE955SendParameter
        /// takes no arguments.
        /// </summary>
        [DllImport("BCS.dll")]
        public static extern bool BCS_SE955SetParameter(uint dwData, byte Value);
        [DllImport("BCS.dll")]
        public static extern void BCS_SE955SendParameter();
    }  
}
