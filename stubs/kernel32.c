/*
 * Stand-in for the two Windows kernel32 profile functions that IniFile imports
 * ([DllImport("kernel32")]). Built by the library's build with gcc as libkernel32.so
 * beside Daldadex.Reporting.dll, where Mono finds it. It reads and writes INI files:
 * "[section]" headers and "key=value" lines, names matched regardless of letter case.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* Reads the whole file into a new buffer; an empty buffer when the file does not exist. */
static char *read_all(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *buf;
    *len = 0;
    if (!f)
        return calloc(1, 1);
    fseek(f, 0, SEEK_END);
    *len = (size_t)ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(*len + 1);
    *len = fread(buf, 1, *len, f);
    buf[*len] = 0;
    fclose(f);
    return buf;
}

/* Copies the trimmed text [s, e) to out (cut to n characters). */
static void trim_copy(const char *s, const char *e, char *out, size_t n)
{
    size_t len;
    while (s < e && isspace((unsigned char)*s)) s++;
    while (e > s && isspace((unsigned char)e[-1])) e--;
    len = (size_t)(e - s) < n ? (size_t)(e - s) : n;
    memmove(out, s, len);
    out[len] = 0;
}

/*
 * Walks the lines of text. For the line of key in section, sets *line/*line_end and returns 1;
 * else returns 0. *section_end is set to the end of the section's last line (NULL when the
 * section is missing).
 */
static int find_key(const char *text, const char *section, const char *key,
                    const char **line, const char **line_end, const char **section_end)
{
    const char *p = text;
    char name[1024];
    int in_section = 0;
    *section_end = NULL;
    while (*p)
    {
        const char *e = strchr(p, '\n');
        const char *next = e ? e + 1 : p + strlen(p);
        const char *eq;
        if (!e) e = next;
        trim_copy(p, e, name, sizeof(name) - 1);
        if (name[0] == '[')
        {
            char *close = strchr(name, ']');
            if (close) *close = 0;
            trim_copy(name + 1, name + strlen(name), name, sizeof(name) - 1);
            in_section = strcasecmp(name, section) == 0;
            if (in_section) *section_end = next;
        }
        else if (in_section)
        {
            if (name[0]) *section_end = next;
            eq = memchr(p, '=', (size_t)(e - p));
            if (eq)
            {
                trim_copy(p, eq, name, sizeof(name) - 1);
                if (strcasecmp(name, key) == 0)
                {
                    *line = p;
                    *line_end = next;
                    return 1;
                }
            }
        }
        p = next;
    }
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    size_t len;
    char *text = read_all(path, &len);
    const char *line, *line_end, *section_end;
    const char *value = def ? def : "";
    size_t vlen = strlen(value);
    if (size <= 0)
    {
        free(text);
        return 0;
    }
    if (section && key && find_key(text, section, key, &line, &line_end, &section_end))
    {
        const char *eq = strchr(line, '=') + 1;
        const char *e = line_end;
        while (e > eq && isspace((unsigned char)e[-1])) e--;
        while (eq < e && isspace((unsigned char)*eq)) eq++;
        value = eq;
        vlen = (size_t)(e - eq);
    }
    /* One slot stays for the terminating null, so the value is cut to size - 1 characters. */
    if (vlen > (size_t)size - 1) vlen = (size_t)size - 1;
    memcpy(ret, value, vlen);
    ret[vlen] = 0;
    free(text);
    return (int)vlen;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    size_t len;
    char *text = read_all(path, &len);
    const char *line = NULL, *line_end = NULL, *section_end = NULL;
    FILE *f;
    if (!section || !key)
    {
        free(text);
        return 0;
    }
    if (!find_key(text, section, key, &line, &line_end, &section_end))
        line = line_end = section_end;
    f = fopen(path, "wb");
    if (!f)
    {
        free(text);
        return 0;
    }
    if (line)
    {
        /* Replace the key's line, or add it after the section's last line; a null value deletes it. */
        fwrite(text, 1, (size_t)(line - text), f);
        if (line > text && line[-1] != '\n') fputc('\n', f);
        if (val) fprintf(f, "%s=%s\n", key, val);
        fputs(line_end, f);
    }
    else
    {
        fputs(text, f);
        if (len > 0 && text[len - 1] != '\n') fputc('\n', f);
        if (val) fprintf(f, "[%s]\n%s=%s\n", section, key, val);
    }
    fclose(f);
    free(text);
    return 1;
}
