/* Stand-in for BCS.dll, the system library of the barcode terminal, which this machine does not
 * have: a terminal held in memory whose setters store their values and whose getters return them,
 * with the fixed values below, and an SE955 scan engine reading the labels that BCD_LABELS names
 * (labels.c). Built as libBCS.so, which Mono loads for DllImport("BCS.dll"). Under Mono a C# bool
 * is a 4-byte int, a char[] a zero-ended UTF-8 char* and a StringBuilder a char* buffer. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "labels.h"

#define SERIAL_NO "BCS-STANDIN-0001"
#define LIB_VERSION "1.0.0"
#define BCS_VERSION "1.0.0"
static const unsigned char MAC_ADDRESS[6] = { 0x02, 0x00, 0x00, 0x00, 0x00, 0x01 };
static const unsigned char AP_MAC_ADDRESS[6] = { 0x02, 0x00, 0x00, 0x00, 0x00, 0xFE };
#define AC_STATUS 1
#define BATTERY_PERCENTAGE 80
#define BATTERY_EOC 0
#define WLAN_SIGNAL_LEVEL 4
#define WLAN_SIGNAL_DBM (-55)
#define WLAN_BEACONS 10
#define WLAN_CHANNEL 6
#define ALPHA_KEY 0xC1
#define FN1_KEY 0xC2
#define FN2_KEY 0xC3

#define TRUE 1
#define PATH_SIZE 260
#define TEXT_SIZE 64

typedef int BOOL;

static struct {
	int keybd_message_key, trigger_timeout, tcode, beep_times, bk_light, keylock;
	char prefix[TEXT_SIZE], suffix[TEXT_SIZE], hot_key[256][2][PATH_SIZE];
	unsigned char code_id, alpha_mode, func_mode, func1_mode, enable_alpha, enable_func, enable_func1;
	BOOL symbology[SYMBOLOGY_COUNT], wlan, bluetooth, fn_key, number_mode;
	BOOL power_key_disabled, touch_disabled, engine_open;
	uint32_t bk_light_timeout[256], suspend_timeout[256], buzzer_period, ap_handle;
	char serial_no[sizeof SERIAL_NO];
	unsigned char mac[sizeof MAC_ADDRESS];
	struct { uint32_t number; unsigned char value; } *se955_parameters;
	size_t se955_parameter_count;
	char barcode_data[LABEL_SIZE], barcode_type[TEXT_SIZE];
} terminal = { .symbology = { [0 ... SYMBOLOGY_COUNT - 1] = TRUE } };

static void copy_text(char *to, size_t size, const char *from)
{
	if (to != NULL)
		snprintf(to, size, "%s", from != NULL ? from : "");
}

static unsigned char byte_at(const unsigned char *bytes, size_t count, int32_t i)
{
	return i >= 0 && (size_t)i < count ? bytes[i] : 0;
}

void BCS_GetHotKey(unsigned char select1, char *path1, char *path2)
{
	copy_text(path1, PATH_SIZE, terminal.hot_key[select1][0]);
	copy_text(path2, PATH_SIZE, terminal.hot_key[select1][1]);
}

void BCS_SetHotKey(unsigned char select1, const char *path1, const char *path2)
{
	copy_text(terminal.hot_key[select1][0], PATH_SIZE, path1);
	copy_text(terminal.hot_key[select1][1], PATH_SIZE, path2);
}

int BCS_GetKeybdMessageKey(void) { return terminal.keybd_message_key; }
void BCS_SetKeybdMessageKey(int iVal) { terminal.keybd_message_key = iVal; }
int BCS_GetTriggerTimeOut(void) { return terminal.trigger_timeout; }
void BCS_SetTriggerTimeOut(int iVal) { terminal.trigger_timeout = iVal; }
int BCS_GetTCode(void) { return terminal.tcode; }
void BCS_SetTCode(int iVal) { terminal.tcode = iVal; }
int BCS_GetBeepTimes(void) { return terminal.beep_times; }
void BCS_SetBeepTimes(int iVal) { terminal.beep_times = iVal; }

void BCS_GetPrefixCS(char *prefix) { copy_text(prefix, TEXT_SIZE, terminal.prefix); }
void BCS_BCSetPrefix(const char *szVal) { copy_text(terminal.prefix, TEXT_SIZE, szVal); }
void BCS_GetSuffixCS(char *suffix) { copy_text(suffix, TEXT_SIZE, terminal.suffix); }
void BCS_BCSetSuffix(const char *szVal) { copy_text(terminal.suffix, TEXT_SIZE, szVal); }

void BCS_GetSerialNo(void) { memcpy(terminal.serial_no, SERIAL_NO, sizeof SERIAL_NO); }
unsigned char BCS_GetSerialNoByte(int32_t i) { return byte_at((const unsigned char *)terminal.serial_no, strlen(terminal.serial_no), i); }
unsigned char BCS_GetLibVersionByte(int32_t i) { return byte_at((const unsigned char *)LIB_VERSION, strlen(LIB_VERSION), i); }
unsigned char BCS_GetBCSVersionByte(int32_t i) { return byte_at((const unsigned char *)BCS_VERSION, strlen(BCS_VERSION), i); }
void BCS_GetMacaddr(void) { memcpy(terminal.mac, MAC_ADDRESS, sizeof MAC_ADDRESS); }
unsigned char BCS_GetMacaddrByte(int32_t idxMac) { return byte_at(terminal.mac, sizeof terminal.mac, idxMac); }
unsigned char BCS_GetWlanAPMACAddress(int32_t indxMac) { return byte_at(AP_MAC_ADDRESS, sizeof AP_MAC_ADDRESS, indxMac); }

unsigned char BCS_GetWLANStatus(void) { return terminal.wlan ? 1 : 0; }
void BCS_SetWLANOnOff(BOOL OnOffWlan) { terminal.wlan = OnOffWlan; }

BOOL BCS_GetWLANSignal(unsigned char *SignalLevel)
{
	if (!terminal.wlan)
		return 0;
	*SignalLevel = WLAN_SIGNAL_LEVEL;
	return TRUE;
}

BOOL BCS_GetWiFiIPAddress(unsigned char *client_IP)
{
	static const unsigned char loopback[4] = { 127, 0, 0, 1 };
	if (!terminal.wlan)
		return 0;
	memcpy(client_IP, loopback, sizeof loopback);
	return TRUE;
}

int32_t BCS_GetWlanBeacons(void) { return WLAN_BEACONS; }
int32_t BCS_GetWlanConnChannel(void) { return WLAN_CHANNEL; }
int32_t BCS_GetWLANSignaldbm(void) { return WLAN_SIGNAL_DBM; }

/* The symbology flags, by the type numbers of labels.c. */
#define SYMBOLOGY(name, type) \
	BOOL BCS_GET##name(void) { return terminal.symbology[type]; } \
	void BCS_SET##name(BOOL state) { terminal.symbology[type] = state; }
SYMBOLOGY(UPCA, 0)
SYMBOLOGY(UPCE, 1)
SYMBOLOGY(UPCE1, 2)
SYMBOLOGY(EAN8, 3)
SYMBOLOGY(EAN13, 4)
SYMBOLOGY(BooklandEAN, 5)
SYMBOLOGY(CouponCode, 6)
SYMBOLOGY(Code128, 7)
SYMBOLOGY(UCCEAN128, 8)
SYMBOLOGY(ISBT128, 9)
SYMBOLOGY(Code39, 10)
SYMBOLOGY(TriopticCode39, 11)
SYMBOLOGY(Code93, 12)
SYMBOLOGY(Code11, 13)
SYMBOLOGY(Interleaved2of5, 14)
SYMBOLOGY(Discrete2of5, 15)
SYMBOLOGY(Chinese2of5, 16)
SYMBOLOGY(Codabar, 17)
SYMBOLOGY(MSI, 18)
SYMBOLOGY(RSS14, 19)
SYMBOLOGY(RSSLimited, 20)
SYMBOLOGY(RSSExpanded, 21)

void BCS_SetBKLight(int32_t light) { terminal.bk_light = light; }
int32_t BCS_GetBKLight(void) { return terminal.bk_light; }

BOOL BCS_GetBatteryStatus(unsigned char *pACStatus, unsigned char *pBatteryPercentage)
{
	*pACStatus = AC_STATUS;
	*pBatteryPercentage = BATTERY_PERCENTAGE;
	return TRUE;
}

BOOL BCS_GetBattEocStatus(void) { return BATTERY_EOC; }

BOOL BCS_GetBkLTimeOut(unsigned char select1, uint32_t *value) { *value = terminal.bk_light_timeout[select1]; return TRUE; }
BOOL BCS_SetBkLTimeOut(unsigned char select1, uint32_t value) { terminal.bk_light_timeout[select1] = value; return TRUE; }
BOOL BCS_GetSuspendTimeOut(unsigned char BATorAC, uint32_t *SuspendTimeout) { *SuspendTimeout = terminal.suspend_timeout[BATorAC]; return TRUE; }
BOOL BCS_SetSuspendTimeOut(unsigned char BATorAC, uint32_t SuspendTimeout) { terminal.suspend_timeout[BATorAC] = SuspendTimeout; return TRUE; }

/* The SE955 engine: a scan reads one label, kept when its symbology is known and its flag on. */
BOOL BCS_InitBarcode(void) { terminal.engine_open = TRUE; return TRUE; }
BOOL BCS_CloseBarcode(void) { terminal.engine_open = 0; return TRUE; }

int BCS_BarcodeScanSE955(void)
{
	int type = terminal.engine_open ? take_label(terminal.barcode_data, sizeof terminal.barcode_data) : -1;

	if (type < 0 || !terminal.symbology[type]) {
		terminal.barcode_data[0] = '\0';
		terminal.barcode_type[0] = '\0';
		return 0;
	}
	copy_text(terminal.barcode_type, TEXT_SIZE, symbology_names[type]);
	return 1;
}

void BCS_GetBarcodeDataCS(char *data) { copy_text(data, LABEL_SIZE, terminal.barcode_data); }
void BCS_GetBarcodeTypeCS(char *type) { copy_text(type, TEXT_SIZE, terminal.barcode_type); }

BOOL BCS_GetFnKey(void) { return terminal.fn_key; }
BOOL BCS_SetFnKey(BOOL fnOnOff) { terminal.fn_key = fnOnOff; return TRUE; }
unsigned char BCS_GetAlphaKey(void) { return ALPHA_KEY; }
unsigned char BCS_GetFN1Key(void) { return FN1_KEY; }
unsigned char BCS_GetFN2Key(void) { return FN2_KEY; }

BOOL BCS_GetNumberMode(void) { return terminal.number_mode; }
BOOL BCS_SetNumberMode(void) { terminal.number_mode = TRUE; return TRUE; }
BOOL BCS_GetAlphaMode(void) { return terminal.alpha_mode; }
BOOL BCS_SetAlphaMode(unsigned char keymode) { terminal.alpha_mode = keymode; return TRUE; }
BOOL BCS_GetFuncMode(void) { return terminal.func_mode; }
BOOL BCS_SetFuncMode(unsigned char keymode) { terminal.func_mode = keymode; return TRUE; }
BOOL BCS_GetFunc1Mode(void) { return terminal.func1_mode; }
BOOL BCS_SetFunc1Mode(unsigned char keymode) { terminal.func1_mode = keymode; return TRUE; }
unsigned char BCS_GetEnableAlphaStatus(void) { return terminal.enable_alpha; }
BOOL BCS_EnableAlphaKey(unsigned char byValue) { terminal.enable_alpha = byValue; return TRUE; }
unsigned char BCS_GetEnableFuncStatus(void) { return terminal.enable_func; }
BOOL BCS_EnableFuncKey(unsigned char byValue) { terminal.enable_func = byValue; return TRUE; }
unsigned char BCS_GetEnableFunc1Status(void) { return terminal.enable_func1; }
BOOL BCS_EnableFunc1Key(unsigned char byValue) { terminal.enable_func1 = byValue; return TRUE; }

unsigned char BCS_GetCodeIDCharacter(void) { return terminal.code_id; }
void BCS_SetCodeIDCharacter(unsigned char state) { terminal.code_id = state; }

BOOL BCS_RegAPHandle(uint32_t hwndAP) { terminal.ap_handle = hwndAP; return TRUE; }
BOOL BCS_DeregAPHandle(void) { terminal.ap_handle = 0; return TRUE; }

unsigned char BCS_GetBlueToothStatus(void) { return terminal.bluetooth ? 1 : 0; }
BOOL BCS_SetBlueToothOnOff(BOOL OnOffBT) { terminal.bluetooth = OnOffBT; return TRUE; }

uint32_t BCS_GetBuzzerPeriod(void) { return terminal.buzzer_period; }
void BCS_SetBuzzerPeriod(uint32_t dwBuzzerPeriod) { terminal.buzzer_period = dwBuzzerPeriod; }

BOOL BCS_GetKeylockMode(void) { return terminal.keylock; }
void BCS_SetKeylockMode(int32_t bSet) { terminal.keylock = bSet; }
void BCS_DisablePowerKey(BOOL bDisable) { terminal.power_key_disabled = bDisable; }
void BCS_DisableTouch(BOOL bDisable) { terminal.touch_disabled = bDisable; }
BOOL BCS_GetDisablePowerKeyStatus(void) { return terminal.power_key_disabled; }
BOOL BCS_GetDisableTouchStatus(void) { return terminal.touch_disabled; }

unsigned char BCS_SE955GetParameter(uint32_t dwData)
{
	for (size_t i = 0; i < terminal.se955_parameter_count; i++)
		if (terminal.se955_parameters[i].number == dwData)
			return terminal.se955_parameters[i].value;
	return 0;
}

BOOL BCS_SE955SetParameter(uint32_t dwData, unsigned char Value)
{
	size_t i = 0;

	while (i < terminal.se955_parameter_count && terminal.se955_parameters[i].number != dwData)
		i++;
	if (i == terminal.se955_parameter_count)
		terminal.se955_parameters = realloc(terminal.se955_parameters, ++terminal.se955_parameter_count * sizeof *terminal.se955_parameters);
	terminal.se955_parameters[i].number = dwData;
	terminal.se955_parameters[i].value = Value;
	return TRUE;
}

/* These act on the terminal's hardware and files, and have nothing to do here. */
void BCS_SetForceStop(BOOL state) { (void)state; }
void BCS_SetBCLed(unsigned char LedStatus) { (void)LedStatus; }
void BCS_SetKPLed(BOOL LedStatus) { (void)LedStatus; }
void BCS_StopScanSE955(void) { }
void BCS_WarmReset(void) { }
void BCS_WriteCurrentArgsToFlash(void) { }
void BCS_SaveFnKeyFile(void) { }
void BCS_SE955SendParameter(void) { }
void BCS_OnSound(void) { }
void BCS_PlaybackBuzzer(int32_t dwBuzzerTimeMs) { (void)dwBuzzerTimeMs; }
