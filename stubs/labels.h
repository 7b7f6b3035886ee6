/* Shared by the stand-ins for BCDCore.dll and BCS.dll: the symbologies they know and the labels
 * held before the scanner (see labels.c). */
#include <stddef.h>

#define SYMBOLOGY_COUNT 22
#define LABEL_SIZE 4096

extern const char *const symbology_names[SYMBOLOGY_COUNT];

int take_label(char *data, size_t size);
