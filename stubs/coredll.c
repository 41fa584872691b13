/* Stand-in for the device's coredll.dll (Windows CE): GetDeviceUniqueID only.
   The ID mixes this machine's /etc/machine-id with the application data. */
#include <stdio.h>

int GetDeviceUniqueID(unsigned char *appdata, int cbApplicationData, int dwDeviceIDVersion,
                      unsigned char *deviceIDOutput, unsigned int *pcbDeviceIDOutput)
{
    unsigned int hash = 2166136261u;
    int c, i;
    FILE *f = fopen("/etc/machine-id", "r");

    if (f)
    {
        while ((c = fgetc(f)) != EOF)
        {
            hash = (hash ^ (unsigned char)c) * 16777619u;
        }
        fclose(f);
    }
    for (i = 0; i < cbApplicationData; i++)
    {
        hash = (hash ^ appdata[i]) * 16777619u;
    }
    for (i = 0; i < 20; i++)
    {
        hash = (hash ^ (unsigned int)i) * 16777619u;
        deviceIDOutput[i] = (unsigned char)(hash >> 24);
    }
    *pcbDeviceIDOutput = 20;
    return 0;
}
