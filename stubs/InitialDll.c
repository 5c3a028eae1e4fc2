/*
 * Stand-in for InitialDll.dll, the devices' network layer. It is not the real library: it reads
 * the device list from the text file named by NN3_PRODUCTS instead of from the network, and it
 * records the calls that would act on this machine instead of carrying them out.
 *
 * NN3_PRODUCTS: one device a line, fields separated by tabs: unique ID as 16 hex digits, product
 * name, nickname, present version, IsMyProduct (0 direct, 1 relay, 2 own), IP address a.b.c.d.
 * NN3_LOG: the file each recorded call is appended to, one line a call; standard error if unset.
 */
#define _DEFAULT_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SIZEOF_NAME 32
#define MAX_PRODUCTS 256

/* 112 bytes, all of them single bytes, so there is no padding. */
typedef struct {
    unsigned char UniqueID[8];
    char ProductName[SIZEOF_NAME + 1];
    char Nickname[SIZEOF_NAME + 1];
    char PresentVersion[SIZEOF_NAME + 1];
    unsigned char IsMyProduct;
    unsigned char IpAddress[4];
} PRODUCT;

static PRODUCT products[MAX_PRODUCTS];
static int numProducts;

static void Record(const char *line)
{
    const char *path = getenv("NN3_LOG");
    FILE *log = path ? fopen(path, "a") : NULL;

    fprintf(log ? log : stderr, "%s\n", line);
    if (log)
        fclose(log);
}

/* host and bkpath are zero-terminated strings; ip is the 4 bytes of an IPv4 address. */
int InitialNN3Dlls(const char *host, const unsigned char *ip, const char *bkpath)
{
    char line[64];

    snprintf(line, sizeof line, "InitialNN3Dlls %s %u.%u.%u.%u", host, ip[0], ip[1], ip[2], ip[3]);
    Record(line);
    return 1;
}

void EndNN3Dlls(void) { Record("EndNN3Dlls"); }
void RebootSystem(void) { Record("RebootSystem"); }
void SleepSystem(void) { Record("SleepSystem"); }

void RequestProductInfo(void)
{
    const char *path = getenv("NN3_PRODUCTS");
    FILE *list = path ? fopen(path, "r") : NULL;
    char line[512];

    numProducts = 0;
    if (!list)
        return;
    while (numProducts < MAX_PRODUCTS && fgets(line, sizeof line, list)) {
        PRODUCT *product = &products[numProducts];
        char *rest = line, *field[6];
        unsigned long long id;
        unsigned ip[4];
        int n = 0, i;

        line[strcspn(line, "\r\n")] = '\0';
        while (n < 6 && rest)
            field[n++] = strsep(&rest, "\t");
        if (n < 6)
            continue;
        memset(product, 0, sizeof *product);
        id = strtoull(field[0], NULL, 16);
        for (i = 0; i < 8; i++)
            product->UniqueID[i] = (unsigned char)(id >> (56 - 8 * i));
        strncpy(product->ProductName, field[1], SIZEOF_NAME);
        strncpy(product->Nickname, field[2], SIZEOF_NAME);
        strncpy(product->PresentVersion, field[3], SIZEOF_NAME);
        product->IsMyProduct = (unsigned char)atoi(field[4]);
        if (sscanf(field[5], "%u.%u.%u.%u", &ip[0], &ip[1], &ip[2], &ip[3]) == 4)
            for (i = 0; i < 4; i++)
                product->IpAddress[i] = (unsigned char)ip[i];
        numProducts++;
    }
    fclose(list);
}

int GetNumOfProduct(void) { return numProducts; }

int GetProduct(int instance, PRODUCT *product)
{
    if (instance < 0 || instance >= numProducts)
        return 0;
    *product = products[instance];
    return 1;
}
