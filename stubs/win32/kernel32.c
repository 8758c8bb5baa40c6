/*
 * Stand-in for the Windows kernel32.dll functions the programs call through DllImport:
 * GetPrivateProfileString / WritePrivateProfileString on ini files, and SetThreadExecutionState.
 * Built as libkernel32.so into bin/ and mapped with Mono <dllmap> entries.
 * Ini files as Windows reads and writes them: [section] lines, key=value lines, names matched
 * without regard to case, values trimmed of blanks and of one pair of enclosing quotes, ';' lines
 * are comments. Paths come with '\' separators: they are turned into '/' and a relative path is
 * taken against the current directory.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char **v; int n; } lines_t;

static void to_path(const char *in, char *out, size_t size)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < size; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Reads the file into lines without their line ends; a missing file gives no lines. */
static int read_lines(const char *file, lines_t *l, int *crlf)
{
    char path[4096], buf[8192];
    FILE *f;
    l->v = NULL; l->n = 0; *crlf = 1;
    to_path(file, path, sizeof path);
    f = fopen(path, "rb");
    if (!f) return 0;
    while (fgets(buf, sizeof buf, f)) {
        size_t len = strlen(buf);
        if (len && buf[len - 1] == '\n') { buf[--len] = 0; *crlf = len && buf[len - 1] == '\r'; }
        if (len && buf[len - 1] == '\r') buf[--len] = 0;
        l->v = realloc(l->v, (l->n + 1) * sizeof(char *));
        l->v[l->n++] = strdup(buf);
    }
    fclose(f);
    return 1;
}

static void free_lines(lines_t *l)
{
    int i;
    for (i = 0; i < l->n; i++) free(l->v[i]);
    free(l->v);
}

/* Section name of a "[name]" line (written into out), or 0 if the line is no section header. */
static int section_of(const char *line, char *out, size_t size)
{
    char tmp[8192], *s, *e;
    strncpy(tmp, line, sizeof tmp - 1); tmp[sizeof tmp - 1] = 0;
    s = trim(tmp);
    if (*s != '[') return 0;
    e = strchr(s, ']');
    if (!e) return 0;
    *e = 0;
    strncpy(out, trim(s + 1), size - 1); out[size - 1] = 0;
    return 1;
}

/* Key of a "key=value" line (and a pointer to its trimmed value), or 0. */
static int key_of(const char *line, char *key, size_t size, char *val, size_t vsize)
{
    char tmp[8192], *s, *eq;
    strncpy(tmp, line, sizeof tmp - 1); tmp[sizeof tmp - 1] = 0;
    s = trim(tmp);
    if (*s == ';' || *s == '[' || !(eq = strchr(s, '='))) return 0;
    *eq = 0;
    strncpy(key, trim(s), size - 1); key[size - 1] = 0;
    if (val) {
        char *v = trim(eq + 1);
        size_t len = strlen(v);
        if (len >= 2 && (v[0] == '"' || v[0] == '\'') && v[len - 1] == v[0]) { v[len - 1] = 0; v++; }
        strncpy(val, v, vsize - 1); val[vsize - 1] = 0;
    }
    return 1;
}

/* Appends a null-terminated item to a double-null list buffer; returns 0 once the buffer is full. */
static int add_item(char *buf, unsigned size, unsigned *pos, const char *item)
{
    size_t len = strlen(item);
    if (*pos + len + 2 > size) {
        if (size >= 2) {
            size_t room = size - 2 > *pos ? size - 2 - *pos : 0;
            memcpy(buf + *pos, item, room);
            *pos += room;
            buf[*pos] = 0; buf[*pos + 1] = 0;
        }
        return 0;
    }
    memcpy(buf + *pos, item, len + 1);
    *pos += len + 1;
    buf[*pos] = 0;
    return 1;
}

static unsigned copy_value(char *buf, unsigned size, const char *value)
{
    size_t len = strlen(value);
    if (size == 0) return 0;
    if (len >= size) len = size - 1;
    memcpy(buf, value, len);
    buf[len] = 0;
    return (unsigned)len;
}

unsigned GetPrivateProfileString(const char *section, const char *key, const char *def,
                                 char *ret, unsigned size, const char *file)
{
    lines_t l;
    int crlf, i, in = 0;
    unsigned pos = 0;
    char name[1024], val[8192], d[8192];
    if (size) ret[0] = 0;
    if (size > 1) ret[1] = 0;
    read_lines(file, &l, &crlf);
    if (!section || !key) {   /* list of section names, or of the keys of one section */
        int full = 0;
        for (i = 0; i < l.n && !full; i++) {
            if (section_of(l.v[i], name, sizeof name)) {
                in = section && strcasecmp(name, section) == 0;
                if (!section) full = !add_item(ret, size, &pos, name);
            } else if (section && in && key_of(l.v[i], name, sizeof name, NULL, 0)) {
                full = !add_item(ret, size, &pos, name);
            }
        }
        free_lines(&l);
        return full ? (size >= 2 ? size - 2 : 0) : pos;
    }
    for (i = 0; i < l.n; i++) {
        if (section_of(l.v[i], name, sizeof name)) {
            in = strcasecmp(name, section) == 0;
        } else if (in && key_of(l.v[i], name, sizeof name, val, sizeof val) && strcasecmp(name, key) == 0) {
            free_lines(&l);
            return copy_value(ret, size, val);
        }
    }
    free_lines(&l);
    strncpy(d, def ? def : "", sizeof d - 1); d[sizeof d - 1] = 0;
    {   /* the default loses its trailing blanks */
        size_t len = strlen(d);
        while (len && isspace((unsigned char)d[len - 1])) d[--len] = 0;
    }
    return copy_value(ret, size, d);
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    lines_t l;
    int crlf, i, in = 0, start = -1, end = -1, found = -1;
    char name[1024], path[4096], line[8192];
    FILE *f;
    if (!section) return 0;
    read_lines(file, &l, &crlf);
    for (i = 0; i < l.n; i++) {
        if (section_of(l.v[i], name, sizeof name)) {
            if (in) { end = i; break; }
            in = strcasecmp(name, section) == 0;
            if (in) start = i;
        } else if (in && key && found < 0 && key_of(l.v[i], name, sizeof name, NULL, 0) && strcasecmp(name, key) == 0) {
            found = i;
        }
    }
    if (start >= 0 && end < 0) end = l.n;
    if (!key) {                              /* delete the whole section */
        if (start >= 0) {
            for (i = start; i < end; i++) { free(l.v[i]); l.v[i] = NULL; }
        }
    } else if (!value) {                     /* delete the key */
        if (found >= 0) { free(l.v[found]); l.v[found] = NULL; }
    } else {
        snprintf(line, sizeof line, "%s=%s", key, value);
        if (found >= 0) {
            free(l.v[found]);
            l.v[found] = strdup(line);
        } else {
            int at;
            l.v = realloc(l.v, (l.n + 2) * sizeof(char *));
            if (start < 0) {                 /* new section at the end of the file */
                snprintf(name, sizeof name, "[%s]", section);
                l.v[l.n++] = strdup(name);
                at = l.n;
            } else {                         /* new key after the section's last key */
                at = end;
                while (at > start + 1 && l.v[at - 1] && l.v[at - 1][strspn(l.v[at - 1], " \t")] == 0) at--;
            }
            memmove(l.v + at + 1, l.v + at, (l.n - at) * sizeof(char *));
            l.v[at] = strdup(line);
            l.n++;
        }
    }
    to_path(file, path, sizeof path);
    f = fopen(path, "wb");
    if (!f) { free_lines(&l); return 0; }
    for (i = 0; i < l.n; i++) {
        if (l.v[i]) fprintf(f, "%s%s", l.v[i], crlf ? "\r\n" : "\n");
    }
    fclose(f);
    free_lines(&l);
    return 1;
}

/* Power requests have no meaning here: the state is only kept and the previous one returned. */
unsigned SetThreadExecutionState(unsigned flags)
{
    static unsigned state = 0x80000000u;   /* ES_CONTINUOUS */
    unsigned previous = state;
    state = flags;
    return previous;
}
