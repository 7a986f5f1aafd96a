/* Stand-in for the TED-Kit 2 box and its vendor driver library tk2d: not the vendor's code.
 * It exports the three entry points that elroLor.API imports and plays one kit, read from the
 * text file named by TK2D_KIT (see README.md); unset or unreadable, no device is attached. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* API.ReturnCode */
#define STATUS_OK 0
#define NO_TRANSPONDER_ANSWER 0xB001
#define FT_DEVICE_NOT_FOUND 0xC002
#define FT_DEVICE_NOT_OPENED 0xC003
#define IO_INVALID_FUNCTION 0xC101
#define BASEAPI_INVALID_FUNCTION 0xE000
#define EXTAPI_INVALID_DEVICE 0xF000
#define EXTAPI_INVALID_TRANSPONDER_CMD 0xF002
#define WRONG_API_LAYER 0xFFF0

#define MAX_DEVICES 16
#define HITAG2_PAGES 8

/* API.IOData, field for field */
typedef struct {
    unsigned short Function, StatusCode, OpenMode, Port;
    unsigned int DeviceNum, Flags, Type, ID, LocId, EESize;
    char SerialNumber[64], Description[64], EEData[64];
    char *FileInfo;
} IOData;

/* API.BaseData, field for field */
typedef struct {
    unsigned short Device;
    unsigned char State, Command;
    unsigned short Function, TxData1, TxData2, TxData3, TxData4, TxData5, TxData6, TxData7, TxData8;
    unsigned short StatusCode, RxData1, RxData2, RxData3, RxData4, RxData5, RxData6, RxData7, RxData8;
    unsigned int TxTime1, TxTime2, TxTime3, RxTime1, RxTime2, RxTime3;
    unsigned char TxBuf1[512], TxBuf2[512], TxBuf3[512], RxBuf1[512], RxBuf2[512], RxBuf3[512];
    unsigned char TraceBuf[4096];
} BaseData;

typedef struct {
    unsigned int flags, type, id, locid;
    char serial[64], description[64];
} Device;

typedef struct {
    Device devices[MAX_DEVICES];
    int deviceCount, openPort, authorized;
    unsigned int fwCode, fwMajor, fwMinor;
    unsigned int memFree, memBlock, supplyRaw, clockHz;
    unsigned int pages[HITAG2_PAGES];
    int hasPage[HITAG2_PAGES], hasTransponder;
} Kit;

static void readKit(Kit *kit, const char *path)
{
    char line[256];
    FILE *file = path ? fopen(path, "r") : NULL;
    if (!file) return;
    while (fgets(line, sizeof line, file)) {
        Device *d = &kit->devices[kit->deviceCount];
        unsigned int n, value;
        line[strcspn(line, "#\r\n")] = 0;
        if (kit->deviceCount < MAX_DEVICES &&
            sscanf(line, " device %u %u %x %u %63s %63[^\n]", &d->flags, &d->type, &d->id, &d->locid,
                   d->serial, d->description) >= 5)
            kit->deviceCount++;
        else if (sscanf(line, " page %u %x", &n, &value) == 2 && n < HITAG2_PAGES) {
            kit->pages[n] = value;
            kit->hasPage[n] = kit->hasTransponder = 1;
        } else {
            sscanf(line, " firmware %u %u %u", &kit->fwCode, &kit->fwMajor, &kit->fwMinor);
            sscanf(line, " status %u %u %u %u", &kit->memFree, &kit->memBlock, &kit->supplyRaw, &kit->clockHz);
        }
    }
    fclose(file);
}

void *mirezaApiInt_Alloc(void)
{
    Kit *kit = calloc(1, sizeof(Kit));
    kit->openPort = -1;
    readKit(kit, getenv("TK2D_KIT"));
    return kit;
}

void mirezaApiInt_Destroy(void *instance)
{
    free(instance);
}

static void putBigEndian(unsigned char *buf, unsigned int value, int bytes)
{
    for (int i = 0; i < bytes; i++) buf[i] = (unsigned char)(value >> (8 * (bytes - 1 - i)));
}

static unsigned short answerPage(Kit *kit, BaseData *p, unsigned int page)
{
    if (page >= HITAG2_PAGES || !kit->hasPage[page]) return NO_TRANSPONDER_ANSWER;
    putBigEndian(p->RxBuf1, kit->pages[page], 4);
    return STATUS_OK;
}

static unsigned short runIO(Kit *kit, IOData *p)
{
    switch (p->Function) {
    case 0: p->DeviceNum = kit->deviceCount; return STATUS_OK;
    case 1:
    case 2:
        if (p->Port >= kit->deviceCount) return FT_DEVICE_NOT_FOUND;
        if (p->Function == 2) { kit->openPort = p->Port; return STATUS_OK; }
        Device *d = &kit->devices[p->Port];
        p->Flags = d->flags; p->Type = d->type; p->ID = d->id; p->LocId = d->locid;
        strcpy(p->SerialNumber, d->serial);
        strcpy(p->Description, d->description);
        return STATUS_OK;
    case 3:
        if (kit->openPort < 0) return FT_DEVICE_NOT_OPENED;
        kit->openPort = -1;
        kit->authorized = 0;
        return STATUS_OK;
    default: return IO_INVALID_FUNCTION;
    }
}

/* Function 16 on the Hitag 2: authentication, segment and block selection, page reads */
static unsigned short runHitag2(Kit *kit, BaseData *p)
{
    int startAuth = p->State == 0 && p->Command == 24;
    if (p->Device != 3) return EXTAPI_INVALID_DEVICE;
    if (!startAuth && !(p->State == 1 && p->Command == 0) && !(p->State == 2 && (p->Command == 8 || p->Command == 24)))
        return EXTAPI_INVALID_TRANSPONDER_CMD;
    if (!kit->hasTransponder) return NO_TRANSPONDER_ANSWER;
    if (startAuth) {
        kit->authorized = 0;
        if (p->TxBuf1[0] == 0) return answerPage(kit, p, 0);
        unsigned char password[4];
        putBigEndian(password, kit->pages[1], 4);
        if (p->TxBuf1[0] != 1 || memcmp(p->TxBuf1 + 1, password, 4) != 0) return NO_TRANSPONDER_ANSWER;
        kit->authorized = 1;
        return answerPage(kit, p, 3);
    }
    if (!kit->authorized) return NO_TRANSPONDER_ANSWER;
    return p->Command == 24 ? answerPage(kit, p, p->TxBuf1[0]) : STATUS_OK;
}

static unsigned short runBase(Kit *kit, BaseData *p)
{
    if (kit->openPort < 0) return FT_DEVICE_NOT_OPENED;
    switch (p->Function) {
    case 0: p->RxData1 = kit->fwCode; p->RxData2 = kit->fwMajor; p->RxData3 = kit->fwMinor; return STATUS_OK;
    case 2:
        putBigEndian(p->RxBuf1, kit->memFree, 2);
        putBigEndian(p->RxBuf1 + 2, kit->memBlock, 2);
        putBigEndian(p->RxBuf1 + 4, kit->supplyRaw, 2);
        putBigEndian(p->RxBuf1 + 6, kit->clockHz, 4);
        return STATUS_OK;
    case 10: case 12: case 14: return STATUS_OK;
    case 16: return runHitag2(kit, p);
    default: return BASEAPI_INVALID_FUNCTION;
    }
}

unsigned short mirezaApiInt_Run(void *instance, unsigned short comp, void *param)
{
    if (comp == 1024) return ((IOData *)param)->StatusCode = runIO(instance, param);
    return ((BaseData *)param)->StatusCode = comp == 768 || comp == 512 ? runBase(instance, param) : WRONG_API_LAYER;
}
