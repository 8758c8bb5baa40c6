/*
 * Stand-in for a hematology analyser (a device): sends blood counts, QC setups and QC results,
 * read from text files, to AlleNia in the framing of the communication library stand-in
 * stubs/comm/midcomm.c (see the comment at its top for the keys): each message is STX, its
 * key=value lines, ETX, and the receiver answers ACK or NAK. A file may hold several messages;
 * each starts at a "Type=" line. Lines starting with '#' and blank lines are not sent.
 *
 *   analyser -c host:port file...   connect to AlleNia listening (HL7 server models, 15ID with
 *                                   an empty address)
 *   analyser -l port file...        listen; AlleNia connects (15ID network, BC-5000Vet/BC-30Vet
 *                                   and the other HL7 client models)
 *   analyser -d tty [-b bps] [-p none|odd|even] file...
 *                                   serial line or the analyser end of a socat pty pair
 *                                   (pty-cable.sh)
 *   -w n                            keep the link open n seconds after the last answer (default 1)
 * Exit status 0 when every message was answered with ACK.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <netdb.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>
#include <sys/socket.h>
#include <netinet/in.h>

static int is_sock;

static int put(int fd, const char *b, size_t n)
{
    while (n > 0) {
        ssize_t w = is_sock ? send(fd, b, n, MSG_NOSIGNAL) : write(fd, b, n);
        if (w < 0 && errno == EINTR) continue;
        if (w <= 0) return -1;
        b += w;
        n -= w;
    }
    return 0;
}

/* Waits for ACK or NAK; other bytes (heartbeat frames) are passed over. */
static int answer(int fd)
{
    struct pollfd p = { fd, POLLIN, 0 };
    unsigned char c;
    while (poll(&p, 1, 10000) == 1) {
        ssize_t n = read(fd, &c, 1);
        if (n == 1 && (c == 0x06 || c == 0x15)) return c;
        if (n == 0 || (n < 0 && errno != EINTR && errno != EAGAIN)) break;
    }
    return 0;
}

static int send_msg(int fd, const char *text, size_t len)
{
    const char *type = strstr(text, "Type="), *id = strstr(text, "SampleId=");
    int a;
    if (put(fd, "\x02", 1) || put(fd, text, len) || put(fd, "\x03", 1)) {
        perror("send");
        return -1;
    }
    a = answer(fd);
    printf("%.*s %.*s: %s\n", type ? (int)strcspn(type + 5, "\r\n") : 0, type ? type + 5 : "",
           id ? (int)strcspn(id + 9, "\r\n") : 0, id ? id + 9 : "",
           a == 0x06 ? "ACK" : a == 0x15 ? "NAK" : "no answer");
    fflush(stdout);
    return a == 0x06 ? 0 : -1;
}

/* Sends the messages of one file. */
static int send_file(int fd, const char *path)
{
    FILE *f = fopen(path, "r");
    char line[65536], *msg = NULL;
    size_t len = 0;
    int bad = 0;
    if (!f) { perror(path); return -1; }
    while (fgets(line, sizeof line, f)) {
        size_t n = strlen(line);
        if (line[0] == '#' || strspn(line, " \t\r\n") == n) continue;
        if (!strncmp(line, "Type=", 5) && len) { bad |= send_msg(fd, msg, len); len = 0; }
        msg = realloc(msg, len + n + 1);
        memcpy(msg + len, line, n + 1);
        len += n;
    }
    if (len) bad |= send_msg(fd, msg, len);
    free(msg);
    fclose(f);
    return bad;
}

static int open_tcp(const char *hostport, int listening)
{
    struct addrinfo hints, *ai;
    char host[256], *colon;
    int fd, one = 1;
    snprintf(host, sizeof host, "%s", hostport);
    colon = strrchr(host, ':');
    if (listening) {
        struct sockaddr_in sa = { 0 };
        int l = socket(AF_INET, SOCK_STREAM, 0);
        sa.sin_family = AF_INET;
        sa.sin_port = htons(atoi(host));
        setsockopt(l, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one);
        if (bind(l, (struct sockaddr *)&sa, sizeof sa) || listen(l, 1)) { perror("listen"); return -1; }
        printf("waiting for AlleNia on port %s\n", host);
        fflush(stdout);
        fd = accept(l, NULL, NULL);
        close(l);
        return fd;
    }
    if (!colon) { fprintf(stderr, "-c host:port\n"); return -1; }
    *colon = 0;
    memset(&hints, 0, sizeof hints);
    hints.ai_family = AF_INET;
    hints.ai_socktype = SOCK_STREAM;
    if (getaddrinfo(host, colon + 1, &hints, &ai)) { fprintf(stderr, "unknown host %s\n", host); return -1; }
    fd = socket(AF_INET, SOCK_STREAM, 0);
    if (connect(fd, ai->ai_addr, ai->ai_addrlen)) { perror("connect"); close(fd); fd = -1; }
    freeaddrinfo(ai);
    return fd;
}

static int open_tty(const char *path, int bps, const char *parity)
{
    struct termios t;
    int fd = open(path, O_RDWR | O_NOCTTY);
    speed_t s = bps == 1200 ? B1200 : bps == 2400 ? B2400 : bps == 4800 ? B4800 : bps == 19200 ? B19200 : B9600;
    if (fd < 0) { perror(path); return -1; }
    if (tcgetattr(fd, &t) == 0) {
        cfmakeraw(&t);
        cfsetispeed(&t, s);
        cfsetospeed(&t, s);
        t.c_cflag &= ~(PARENB | PARODD);
        if (!strcmp(parity, "odd")) t.c_cflag |= PARENB | PARODD;
        if (!strcmp(parity, "even")) t.c_cflag |= PARENB;
        t.c_cflag |= CLOCAL | CREAD;
        tcsetattr(fd, TCSANOW, &t);
    }
    return fd;
}

int main(int argc, char **argv)
{
    const char *conn = NULL, *listen_port = NULL, *dev = NULL, *parity = "none";
    int opt, bps = 9600, wait = 1, fd, bad = 0, unknown = 0;
    while ((opt = getopt(argc, argv, "c:l:d:b:p:w:")) != -1) {
        switch (opt) {
        case 'c': conn = optarg; break;
        case 'l': listen_port = optarg; break;
        case 'd': dev = optarg; break;
        case 'b': bps = atoi(optarg); break;
        case 'p': parity = optarg; break;
        case 'w': wait = atoi(optarg); break;
        default: unknown = 1;
        }
    }
    if (unknown || optind >= argc || !!conn + !!listen_port + !!dev != 1) {
        fprintf(stderr, "usage: %s (-c host:port | -l port | -d tty [-b bps] [-p none|odd|even]) [-w s] file...\n", argv[0]);
        return 2;
    }
    is_sock = !dev;
    fd = dev ? open_tty(dev, bps, parity) : open_tcp(conn ? conn : listen_port, !conn);
    if (fd < 0) return 1;
    for (; optind < argc; optind++) bad |= send_file(fd, argv[optind]);
    sleep(wait);
    close(fd);
    return bad ? 1 : 0;
}
