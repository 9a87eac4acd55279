/* Stand-in for the device's driver MTDAQ_x64.dll: one simulated module, outputs wired to inputs. */
#include <string.h>

#define MAX 1024
#define CHECK_OPEN(ref) if (!name[0] || strcmp(ref, name)) return -1

static char name[256];
static struct { float ao[MAX], pulses; unsigned ao_n, dw[MAX], dw_n; unsigned long long lines; } s;

static unsigned count(unsigned want, int len)
{
    return len < 0 ? 0 : want < (unsigned)len ? want : (unsigned)len;
}

static int keep(void *kept, unsigned *kept_n, const void *data, unsigned n, unsigned *can)
{
    *kept_n = n < MAX ? n : MAX;
    memcpy(kept, data, *kept_n * 4);
    *can = MAX - *kept_n;
    return 0;
}

static unsigned repeat(char *data, const char *kept, unsigned kept_n, unsigned n)
{
    memset(data, 0, n * 4);
    for (unsigned i = 0; kept_n && i < n; i++)
        memcpy(data + 4 * i, kept + 4 * (i % kept_n), 4);
    return n;
}

int MTDAQ_Start(const char *info, char *ref, int *len)
{
    int n = strlen(info) + 1;
    if (n == 1 || n > (int)sizeof name || n > *len)
        return -1;
    memcpy(name, info, n);
    memcpy(ref, info, n);
    *len = n;
    memset(&s, 0, sizeof s);
    return 0;
}

int MTDAQ_Close(const char *ref)
{
    CHECK_OPEN(ref);
    name[0] = 0;
    return 0;
}

int MTDAQ_WriteAO(const char *ref, const float *data, unsigned n, int timeout, unsigned *can)
{
    CHECK_OPEN(ref);
    return keep(s.ao, &s.ao_n, data, n, can);
}

int MTDAQ_ReadAI(const char *ref, unsigned n, int timeout, void *data, int len, unsigned *can, unsigned *actual)
{
    CHECK_OPEN(ref);
    *can = *actual = repeat(data, (char *)s.ao, s.ao_n, count(n, len));
    return 0;
}

int MTDAQ_WriteDO(const char *ref, const unsigned *data, unsigned n, int timeout, unsigned *can)
{
    CHECK_OPEN(ref);
    return keep(s.dw, &s.dw_n, data, n, can);
}

int MTDAQ_ReadDI(const char *ref, unsigned n, int timeout, void *data, int len, unsigned *can)
{
    CHECK_OPEN(ref);
    *can = repeat(data, (char *)s.dw, s.dw_n, count(n, len));
    return 0;
}

int MTDAQ_WriteLDO(const char *ref, unsigned long long data)
{
    CHECK_OPEN(ref);
    s.lines = data;
    return 0;
}

int MTDAQ_ReadLDI(const char *ref, unsigned long long *data)
{
    CHECK_OPEN(ref);
    *data = s.lines;
    return 0;
}

int MTDAQ_WritePWM(const char *ref, float pulses)
{
    CHECK_OPEN(ref);
    s.pulses += pulses;
    return 0;
}

int MTDAQ_ReadCI(const char *ref, unsigned n, int timeout, float *data, int len, unsigned *can)
{
    CHECK_OPEN(ref);
    *can = count(n, len);
    for (unsigned i = 0; i < *can; i++)
        data[i] = s.pulses;
    return 0;
}

int MTDAQ_ReadEncoder(const char *ref, unsigned n, int timeout, int *data, int len, unsigned *can)
{
    CHECK_OPEN(ref);
    *can = count(n, len);
    for (unsigned i = 0; i < *can; i++)
        data[i] = s.pulses;
    return 0;
}

int MTDAQ_ReadTemp(const char *ref, double *temperature, float *cjc, int len)
{
    CHECK_OPEN(ref);
    for (int i = 0; i < len; i++)
    {
        temperature[i] = i < (int)s.ao_n ? s.ao[i] : 0;
        cjc[i] = 25;
    }
    return 0;
}

int MTDAQ_ComputingBinary(const char *ref, unsigned short channel, unsigned *channel_num)
{
    CHECK_OPEN(ref);
    *channel_num = __builtin_popcount(channel);
    return 0;
}
