/* Stand-in for BCDCore.dll, the scanner driver of the barcode terminal, which this machine does
 * not have: one scanner held in memory, reading the labels that BCD_LABELS names (labels.c).
 * Built as libBCDCore.so, which Mono loads for DllImport("BCDCore.dll"). Under Mono a C# bool is
 * a 4-byte int, a char* 16-bit chars and a string argument a UTF-8 char*. */
#include <stdint.h>
#include <stdio.h>
#include "labels.h"

#define MODEL_NAME "BCD stand-in scanner"
#define MODEL_SERIAL "SN-00000001"
#define WM_SCANNED (0x0400 + 555)
#define TRUE 1

typedef int BOOL;
/* A window handle is the address of the window's message function (the MessageWindow stand-in). */
typedef intptr_t (*window_proc)(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam);

static struct {
	BOOL open, enabled, beep, auto_scan, vibrator, id, aimer, illumination, trigger_enabled;
	intptr_t window;
	uint32_t trig_timeout, result_type, auto_scan_interval;
	int32_t lights_mode, scan_image_mode;
	char success_sound[260], fail_sound[260];
	BOOL barcode_enabled[SYMBOLOGY_COUNT];
	uint16_t text[LABEL_SIZE];
	uint32_t length;
	int32_t type;
} scanner = { .barcode_enabled = { [0 ... SYMBOLOGY_COUNT - 1] = TRUE }, .type = -1 };

/* Copies text into out as 16-bit chars, zero-ended, and returns its length. */
static uint32_t widen(uint16_t *out, const char *text)
{
	uint32_t n = 0;
	while (text[n] != '\0') {
		out[n] = (unsigned char)text[n];
		n++;
	}
	out[n] = 0;
	return n;
}

void *BcdOpen(void) { scanner.open = TRUE; return &scanner; }
void BcdClose(void) { scanner.open = 0; }
void BcdEnable(BOOL bEnable) { scanner.enabled = bEnable; }
void BcdSetHWND(intptr_t hWnd) { scanner.window = hWnd; }

/* A pull reads one label and tells the window with WM_SCANNED: lParam 0 for a decoded label,
 * 1 when none is left, its symbology is unknown or disabled. */
void BcdTrigTurnOn(BOOL bTurnOn)
{
	char data[LABEL_SIZE];
	int type;

	if (!bTurnOn || !scanner.open || !scanner.enabled || scanner.window == 0)
		return;
	type = take_label(data, sizeof data);
	if (type >= 0 && !scanner.barcode_enabled[type])
		type = -1;
	if (type < 0)
		data[0] = '\0';
	scanner.type = type;
	scanner.length = widen(scanner.text, data);
	((window_proc)scanner.window)(scanner.window, WM_SCANNED, 0, type < 0 ? 1 : 0);
}

void BcdSetTrigTimeout(uint32_t dwMiliseconds) { scanner.trig_timeout = dwMiliseconds; }
void BcdSetResultType(uint32_t dwType) { scanner.result_type = dwType; }
uint16_t *BcdGetString(void) { return scanner.text; }
uint32_t BcdGetLength(void) { return scanner.length; }
int32_t BcdGetBarType(void) { return scanner.type; }

uint16_t *BcdGetBarTypeString(uint32_t nBarType)
{
	static uint16_t name[32];
	widen(name, nBarType < SYMBOLOGY_COUNT ? symbology_names[nBarType] : "");
	return name;
}

void BcdEnableBeep(BOOL bBeep) { scanner.beep = bBeep; }
void BcdEanbleAutoScan(BOOL bAutoScan) { scanner.auto_scan = bAutoScan; }
void BcdEnableVibrator(BOOL bVibrate) { scanner.vibrator = bVibrate; }
void BcdEnableID(BOOL bBarID) { scanner.id = bBarID; }

void BcdSetSuccessSound(const char *strSFileName)
{
	snprintf(scanner.success_sound, sizeof scanner.success_sound, "%s", strSFileName ? strSFileName : "");
}

void BcdSetFailSound(const char *strFFileName)
{
	snprintf(scanner.fail_sound, sizeof scanner.fail_sound, "%s", strFFileName ? strFFileName : "");
}

uint16_t *BcdGetModelName(void)
{
	static uint16_t name[sizeof MODEL_NAME];
	widen(name, MODEL_NAME);
	return name;
}

uint16_t *BcdGetModelSerialNumber(void)
{
	static uint16_t serial[sizeof MODEL_SERIAL];
	widen(serial, MODEL_SERIAL);
	return serial;
}

void BcdEnableBarcode(int32_t nBarType, BOOL bEnable)
{
	if (nBarType >= 0 && nBarType < SYMBOLOGY_COUNT)
		scanner.barcode_enabled[nBarType] = bEnable;
}

BOOL BcdEnableALLBarcode(BOOL bEnable)
{
	for (int i = 0; i < SYMBOLOGY_COUNT; i++)
		scanner.barcode_enabled[i] = bEnable;
	return TRUE;
}

void BcdSetAutoScanInterval(uint32_t dwInterval) { scanner.auto_scan_interval = dwInterval; }
void BcdSetScanImageMode(int32_t nMode) { scanner.scan_image_mode = nMode; }
BOOL BcdAimerOn(BOOL enable) { scanner.aimer = enable; return TRUE; }
BOOL BcdIlluminationOn(BOOL enable) { scanner.illumination = enable; return TRUE; }
BOOL BcdSetScanLightsMode(int32_t mode) { scanner.lights_mode = mode; return TRUE; }
void BcdTriggerEnable(BOOL bTrigger) { scanner.trigger_enabled = bTrigger; }
BOOL BcdIsTriggerEnabled(void) { return scanner.trigger_enabled; }

/* Image sections come with the image functions; with none made, a zero handle is all there is. */
void BcdDestroyDIBSection(void *hBitmap) { (void)hBitmap; }
