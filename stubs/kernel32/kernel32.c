/*
 * Stand-in for the two Windows kernel32 calls that WORK.INI.INIFile imports
 * (GetPrivateProfileString, WritePrivateProfileString), built as libkernel32.so
 * on non-Windows machines. It reads and writes the INI file for real:
 * sections and keys match without regard to case, values come back trimmed,
 * the default is returned when the key is missing, and a write creates the
 * file, section or key that is not there yet.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Trims white space at both ends, in place; returns the new start. */
static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

/* If line is "[name]", copies the trimmed name into out and returns 1. */
static int section_name(const char *line, char *out, size_t size)
{
    char buf[1024];
    char *s, *close;
    snprintf(buf, sizeof buf, "%s", line);
    s = trim(buf);
    if (*s != '[' || (close = strchr(s, ']')) == NULL)
        return 0;
    *close = '\0';
    snprintf(out, size, "%s", trim(s + 1));
    return 1;
}

/* If line is "key=value" with the given key, returns the trimmed value inside buf. */
static char *key_value(const char *line, const char *key, char *buf, size_t size)
{
    char *eq;
    snprintf(buf, size, "%s", line);
    eq = strchr(buf, '=');
    if (eq == NULL)
        return NULL;
    *eq = '\0';
    if (strcasecmp(trim(buf), key) != 0)
        return NULL;
    return trim(eq + 1);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char line[1024], name[1024], buf[1024];
    const char *value = def ? def : "";
    int in_section = 0;
    FILE *f = fopen(path, "r");
    if (f != NULL) {
        while (fgets(line, sizeof line, f) != NULL) {
            char *v;
            if (section_name(line, name, sizeof name))
                in_section = strcasecmp(name, section) == 0;
            else if (in_section && (v = key_value(line, key, buf, sizeof buf)) != NULL) {
                value = v;
                break;
            }
        }
        fclose(f);
    }
    if (size <= 0)
        return 0;
    snprintf(ret, (size_t)size, "%s", value);
    return (int)strlen(ret);
}

long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *path)
{
    char line[1024], name[1024], buf[1024];
    char *text = NULL;
    size_t len = 0, cap = 0;
    int in_section = 0, found_section = 0, written = 0;
    FILE *f = fopen(path, "r");
    char entry[2048];
    snprintf(entry, sizeof entry, "%s=%s\n", key, val ? val : "");

    /* Collects the new file text in memory, then writes it over the old file. */
#define APPEND(s) do { size_t n_ = strlen(s); \
        if (len + n_ + 1 > cap) { cap = (len + n_ + 1) * 2; text = realloc(text, cap); } \
        memcpy(text + len, s, n_ + 1); len += n_; } while (0)
    APPEND("");
    if (f != NULL) {
        while (fgets(line, sizeof line, f) != NULL) {
            if (section_name(line, name, sizeof name)) {
                if (in_section && !written) {
                    APPEND(entry);
                    written = 1;
                }
                in_section = strcasecmp(name, section) == 0;
                found_section |= in_section;
            } else if (in_section && !written && key_value(line, key, buf, sizeof buf) != NULL) {
                APPEND(entry);
                written = 1;
                continue;
            }
            if (line[strlen(line) - 1] != '\n') {
                APPEND(line);
                APPEND("\n");
            } else
                APPEND(line);
        }
        fclose(f);
    }
    if (!written) {
        if (!found_section) {
            snprintf(buf, sizeof buf, "[%s]\n", section);
            APPEND(buf);
        }
        APPEND(entry);
    }
#undef APPEND
    f = fopen(path, "w");
    if (f == NULL) {
        free(text);
        return 0;
    }
    fputs(text, f);
    fclose(f);
    free(text);
    return 1;
}
