/* Part of the stand-ins for the terminal's BCDCore.dll and BCS.dll: the labels held before the
 * scanner. The environment variable BCD_LABELS names a text file of them, one a line,
 * "<symbology name> <data>", the data being the rest of the line. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "labels.h"

/* A symbology's type number is its index here, in the order of BCS.cs's getters. */
const char *const symbology_names[SYMBOLOGY_COUNT] = {
	"UPCA", "UPCE", "UPCE1", "EAN8", "EAN13", "BooklandEAN", "CouponCode", "Code128",
	"UCCEAN128", "ISBT128", "Code39", "TriopticCode39", "Code93", "Code11", "Interleaved2of5",
	"Discrete2of5", "Chinese2of5", "Codabar", "MSI", "RSS14", "RSSLimited", "RSSExpanded"
};

/* Takes the first label off the file, which is written again without it, and copies its data
 * into data. Returns the label's type number, or -1 when no label is left or its symbology is
 * unknown. */
int take_label(char *data, size_t size)
{
	const char *path = getenv("BCD_LABELS");
	FILE *file;
	char *text, *rest, *space;
	long length;
	int type = -1;

	data[0] = '\0';
	if (path == NULL || (file = fopen(path, "rb")) == NULL)
		return -1;
	fseek(file, 0, SEEK_END);
	length = ftell(file);
	rewind(file);
	text = malloc(length + 1);
	length = (long)fread(text, 1, length, file);
	fclose(file);
	text[length] = '\0';
	if (length > 0) {
		rest = strchr(text, '\n');
		if (rest != NULL)
			*rest++ = '\0';
		else
			rest = text + length;
		text[strcspn(text, "\r")] = '\0';
		space = strchr(text, ' ');
		if (space != NULL) {
			*space = '\0';
			snprintf(data, size, "%s", space + 1);
		}
		for (int i = 0; i < SYMBOLOGY_COUNT; i++)
			if (strcmp(symbology_names[i], text) == 0)
				type = i;
		if ((file = fopen(path, "wb")) != NULL) {
			fwrite(rest, 1, text + length - rest, file);
			fclose(file);
		}
	}
	free(text);
	return type;
}
