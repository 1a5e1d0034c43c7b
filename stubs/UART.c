/* Stand-in for the maker's UART.dll off Windows: each port 1 to 255 is a loopback plug in
   memory, what a port sends is queued and comes back to it as what it receives. */
#include <stdio.h>
#include <string.h>

enum { OK, ERR_PORT, ERR_BAUD, ERR_SETTING, ERR_CHKSUM, ERR_NOT_OPEN, ERR_TIMEOUT };

typedef unsigned char u8;
typedef unsigned short u16;

static struct { int open, len; u8 buf[4096]; } P[256];

static u16 check(unsigned baud, u8 data, u8 parity, u8 stop)
{
    switch (baud)
    {
    case 1200: case 2400: case 4800: case 9600: case 19200: case 38400: case 57600: case 115200:
        return data < 5 || data > 8 || parity > 2 || (stop != 0 && stop != 2) ? ERR_SETTING : OK;
    }
    return ERR_BAUD;
}

static void checksum(const u8 *p, int n, char *hex)
{
    unsigned sum = 0;
    while (n-- > 0)
        sum += *p++;
    sprintf(hex, "%02X", sum & 255);
}

static void put(u8 c, u8 v)
{
    if (P[c].len < sizeof P[c].buf)
        P[c].buf[P[c].len++] = v;
}

static void take(u8 c, u8 *res, int n)
{
    memcpy(res, P[c].buf, n);
    memmove(P[c].buf, P[c].buf + n, P[c].len -= n);
}

/* end < 0: no end character */
static u16 send(u8 c, const u8 *cmd, const u8 *user, int n, u16 chk, int end)
{
    int from = P[c].len;
    char hex[3];
    if (!P[c].open)
        return ERR_NOT_OPEN;
    while (*cmd)
        put(c, *cmd++);
    while (n-- > 0)
        put(c, *user++);
    if (chk)
    {
        checksum(P[c].buf + from, P[c].len - from, hex);
        put(c, hex[0]);
        put(c, hex[1]);
    }
    if (end >= 0)
        put(c, end);
    return OK;
}

static u16 receive(u8 c, u8 *res, u16 chk, u16 *wT, u8 end)
{
    u8 *at = memchr(P[c].buf, end, P[c].len);
    char hex[3];
    if (!P[c].open)
        return ERR_NOT_OPEN;
    *wT = 0;
    if (!at)
        return ERR_TIMEOUT;
    int n = at - P[c].buf;
    take(c, res, n + 1);
    res[n] = 0;
    if (chk)
    {
        checksum(res, n - 2, hex);
        if (n < 2 || memcmp(hex, res + n - 2, 2))
            return ERR_CHKSUM;
        res[n - 2] = 0;
    }
    return OK;
}

static u16 send_receive(u8 c, const u8 *cmd, u8 *res, u16 chk, u16 *wT, const u8 *user, int n, u8 end)
{
    P[c].len = 0;
    send(c, cmd, user, n, chk, end);
    return receive(c, res, chk, wT, end);
}

u16 Get_Uart_Version(void) { return 100; }

u16 Get_Com_Status(u8 c) { return P[c].open; }

int Close_Com(u8 c)
{
    int was = P[c].open;
    P[c].open = P[c].len = 0;
    return was;
}

u16 Change_Config(u8 c, unsigned baud, u8 data, u8 parity, u8 stop)
{
    u16 e = c ? check(baud, data, parity, stop) : ERR_PORT;
    if (!e)
        P[c].open = 1;
    return e;
}

u16 Open_Com(u8 c, unsigned baud, u8 data, u8 parity, u8 stop)
{
    return P[c].open ? ERR_PORT : Change_Config(c, baud, data, parity, stop);
}

u16 Change_Baudrate(u8 c, unsigned baud)
{
    u16 e = P[c].open ? check(baud, 8, 0, 0) : ERR_NOT_OPEN;
    if (!e)
        Close_Com(c);
    return e;
}

u16 Send_Cmd(u8 c, u8 *cmd, u16 chk) { return send(c, cmd, 0, 0, chk, '\r'); }
u16 Send_Cmd_WithChar(u8 c, u8 *cmd, u16 chk, u8 end) { return send(c, cmd, 0, 0, chk, end); }
u16 Send_Binary(u8 c, u8 *data, short len) { return send(c, (u8 *)"", data, len, 0, -1); }
u16 Receive_Cmd(u8 c, u8 *res, u16 wTimeOut, u16 chk, u16 *wT) { return receive(c, res, chk, wT, '\r'); }
u16 Receive_Cmd_WithChar(u8 c, u8 *res, u16 wTimeOut, u16 chk, u16 *wT, u8 end) { return receive(c, res, chk, wT, end); }

u16 Send_Receive_Cmd(u8 c, u8 *cmd, u8 *res, u16 wTimeOut, u16 chk, u16 *wT) { return send_receive(c, cmd, res, chk, wT, 0, 0, '\r'); }
u16 Send_Receive_Cmd_WithChar(u8 c, u8 *cmd, u8 *res, u16 wTimeOut, u16 chk, u16 *wT, u8 end) { return send_receive(c, cmd, res, chk, wT, 0, 0, end); }
u16 Send_Receive_UserCmd(u8 c, u8 *cmd, u8 *res, u16 wTimeOut, u16 chk, u16 *wT, u8 *user, u16 len) { return send_receive(c, cmd, res, chk, wT, user, len, '\r'); }

u16 Receive_Binary(u8 c, u8 *res, u16 wTimeOut, u16 len, u16 *wT)
{
    if (!P[c].open)
        return ERR_NOT_OPEN;
    *wT = 0;
    if (P[c].len < len)
        return ERR_TIMEOUT;
    take(c, res, len);
    return OK;
}
