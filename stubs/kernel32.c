/*
 * Stand-in for kernel32's INI calls, GetPrivateProfileString and WritePrivateProfileString, which
 * Mono does not have; built into libkernel32.so. FormMain reads and writes cua.ini and reads
 * SyncCache.ini through them. Backslashes in the path are folder separators; text passes as it
 * arrives (UTF-8). Section and key names match without regard to case, as on Windows.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static FILE *open_file(const char *file, const char *mode)
{
    char *path = strdup(file);
    for (char *c = path; *c; c++)
    {
        if (*c == '\\')
        {
            *c = '/';
        }
    }
    FILE *f = fopen(path, mode);
    free(path);
    return f;
}

/* The whole file, ended by a NUL; an empty text when it does not exist. */
static char *read_file(const char *file, long *length)
{
    FILE *f = open_file(file, "rb");
    *length = 0;
    if (f == NULL)
    {
        return calloc(1, 1);
    }
    fseek(f, 0, SEEK_END);
    *length = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = calloc(*length + 1, 1);
    *length = fread(text, 1, *length, f);
    fclose(f);
    return text;
}

static void trim(const char **start, const char **end)
{
    while (*start < *end && strchr(" \t\r\n", **start))
    {
        (*start)++;
    }
    while (*end > *start && strchr(" \t\r\n", (*end)[-1]))
    {
        (*end)--;
    }
}

/* Gives the text of the line at line without the blanks around it, and returns the next line. */
static const char *read_line(const char *line, const char **start, const char **end)
{
    const char *next = strchr(line, '\n');
    next = next ? next + 1 : line + strlen(line);
    *start = line;
    *end = next;
    trim(start, end);
    return next;
}

/* The name of a section header line, or NULL for any other line. */
static const char *section_name(const char *start, const char *end)
{
    return end > start && *start == '[' ? memchr(start, ']', end - start) : NULL;
}

static int same(const char *start, const char *end, const char *name)
{
    return (size_t)(end - start) == strlen(name) && strncasecmp(start, name, end - start) == 0;
}

/* Where a key stands in an INI text: its line, its value, and the end of its section's last line. */
typedef struct
{
    const char *line;
    const char *next;
    const char *value;
    const char *value_end;
    const char *section_end;
} place;

static place find_key(const char *text, const char *section, const char *key)
{
    place p = { NULL, NULL, NULL, NULL, NULL };
    int in_section = 0;
    const char *start;
    const char *end;
    for (const char *line = text, *next; *line; line = next)
    {
        next = read_line(line, &start, &end);
        const char *close = section_name(start, end);
        if (close != NULL)
        {
            in_section = same(start + 1, close, section);
            if (in_section)
            {
                p.section_end = next;
            }
            continue;
        }
        if (!in_section || end == start)
        {
            continue;
        }
        p.section_end = next;
        const char *equals = memchr(start, '=', end - start);
        const char *key_end = equals;
        if (equals != NULL)
        {
            trim(&start, &key_end);
        }
        if (equals != NULL && same(start, key_end, key))
        {
            p.line = line;
            p.next = next;
            p.value = equals + 1;
            p.value_end = end;
            trim(&p.value, &p.value_end);
            return p;
        }
    }
    return p;
}

/*
 * Copies the value of key in section into buffer, or def when it is missing, and returns the
 * length copied. With section and key NULL it copies every section name instead, each ended by a
 * NUL, and returns the length up to the last name's NUL.
 */
unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def,
    char *buffer, int size, const char *file)
{
    long length;
    char *text = read_file(file, &length);
    size_t copied = 0;
    if (size < 2)
    {
        free(text);
        return 0;
    }

    if (section == NULL)
    {
        const char *start;
        const char *end;
        for (const char *line = text; *line; )
        {
            line = read_line(line, &start, &end);
            const char *close = section_name(start, end);
            if (close == NULL)
            {
                continue;
            }
            size_t name = close - start - 1;
            if (copied + name + 2 > (size_t)size)
            {
                /* The buffer is too small: the last name is cut, as on Windows. */
                memcpy(buffer + copied, start + 1, size - 2 - copied);
                copied = size - 2;
                break;
            }
            memcpy(buffer + copied, start + 1, name);
            copied += name;
            buffer[copied++] = 0;
        }
        buffer[copied] = 0;
        buffer[copied + 1 < (size_t)size ? copied + 1 : copied] = 0;
        free(text);
        return copied;
    }

    place p = find_key(text, section, key);
    const char *value = p.value ? p.value : (def ? def : "");
    size_t value_length = p.value ? (size_t)(p.value_end - p.value) : strlen(value);
    copied = value_length < (size_t)size ? value_length : (size_t)size - 1;
    memcpy(buffer, value, copied);
    buffer[copied] = 0;
    free(text);
    return copied;
}

/*
 * Sets key in section to value: the key's own line is replaced, a new key goes after the last line
 * of its section, and a new section at the end of the file, which is created when missing. Every
 * other line stays as it is.
 */
long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    long length;
    char *text = read_file(file, &length);
    place p = find_key(text, section, key);
    const char *head_end = p.line ? p.line : (p.section_end ? p.section_end : text + length);
    const char *tail = p.line ? p.next : head_end;

    FILE *f = open_file(file, "wb");
    if (f == NULL)
    {
        free(text);
        return 0;
    }
    fwrite(text, 1, head_end - text, f);
    if (head_end > text && head_end[-1] != '\n')
    {
        fputs("\r\n", f);
    }
    if (p.section_end == NULL)
    {
        fprintf(f, "[%s]\r\n", section);
    }
    fprintf(f, "%s=%s\r\n", key, value);
    fputs(tail, f);
    fclose(f);
    free(text);
    return 1;
}
