/*
 * Stand-in for the firmware: a plain stand-in for the device, not the device's library.
 * It exports the one call that InstantKeyLibrary.NativeMethods makes, and keeps what was
 * written as the device would: one line "id=value" per id in the file named by the
 * environment variable FIRMWARE_STUB_FILE (default: firmware-stub.txt in the current
 * folder), a new write replacing that id's earlier line.
 */
#include <stdio.h>
#include <stdlib.h>

#define MAX_IDS 256

/* Writes value to function id; returns 1 on success, 0 when the file can't be written. */
int WriteBiosValue(int id, int value)
{
    const char *path = getenv("FIRMWARE_STUB_FILE");
    int ids[MAX_IDS], values[MAX_IDS], count = 0, i, known_id, known_value;
    FILE *file;

    if (path == NULL || *path == '\0')
        path = "firmware-stub.txt";

    file = fopen(path, "r");
    if (file != NULL)
    {
        while (count < MAX_IDS && fscanf(file, "%d=%d\n", &known_id, &known_value) == 2)
        {
            if (known_id != id)
            {
                ids[count] = known_id;
                values[count++] = known_value;
            }
        }
        fclose(file);
    }
    if (count < MAX_IDS)
    {
        ids[count] = id;
        values[count++] = value;
    }

    file = fopen(path, "w");
    if (file == NULL)
        return 0;
    for (i = 0; i < count; i++)
        fprintf(file, "%d=%d\n", ids[i], values[i]);
    return fclose(file) == 0;
}
