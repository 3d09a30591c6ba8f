/*
 * Stand-in for kernel32's ini functions (GetPrivateProfileString, WritePrivateProfileString,
 * GetPrivateProfileInt), which Mono does not have. CM_Ini calls them through DllImport("kernel32");
 * built as libkernel32.so beside Rc_lsCL.exe, where Mono finds it.
 * Windows semantics: [section] and key=value lines, names compared without case, blanks around
 * values trimmed, the default when the file, section or key is missing; a written key replaces
 * its value in its section or is added at the section's end, a new section at the file's end.
 * File names may use backslashes, as the program writes them.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define LINE_MAX_LEN 4096

static void unix_path(const char *in, char *out, size_t size)
{
    size_t i;
    for (i = 0; in[i] != '\0' && i + 1 < size; i++)
        out[i] = (in[i] == '\\') ? '/' : in[i];
    out[i] = '\0';
}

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

/* Returns 1 when line is "[name]" and copies name into out. */
static int section_name(char *line, char *out, size_t size)
{
    char *s = trim(line), *close;
    if (*s != '[' || (close = strchr(s, ']')) == NULL)
        return 0;
    *close = '\0';
    snprintf(out, size, "%s", trim(s + 1));
    return 1;
}

/* Looks the key up; copies its trimmed value into value and returns 1 when found. */
static int find_value(const char *app, const char *key, const char *file, char *value, size_t size)
{
    char path[LINE_MAX_LEN], line[LINE_MAX_LEN], name[LINE_MAX_LEN];
    int in_section = 0, found = 0;
    FILE *fp;

    unix_path(file, path, sizeof path);
    if ((fp = fopen(path, "r")) == NULL)
        return 0;
    while (!found && fgets(line, sizeof line, fp) != NULL) {
        char copy[LINE_MAX_LEN], *eq;
        strcpy(copy, line);
        if (section_name(copy, name, sizeof name)) {
            in_section = strcasecmp(name, app) == 0;
            continue;
        }
        if (!in_section || (eq = strchr(line, '=')) == NULL)
            continue;
        *eq = '\0';
        if (strcasecmp(trim(line), key) == 0) {
            snprintf(value, size, "%s", trim(eq + 1));
            found = 1;
        }
    }
    fclose(fp);
    return found;
}

int GetPrivateProfileString(const char *app, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    char value[LINE_MAX_LEN];
    if (size <= 0)
        return 0;
    if (!find_value(app, key, file, value, sizeof value))
        snprintf(value, sizeof value, "%s", def ? def : "");
    snprintf(ret, (size_t)size, "%s", value);
    return (int)strlen(ret);
}

int GetPrivateProfileInt(const char *app, const char *key, int def, const char *file)
{
    char value[LINE_MAX_LEN];
    if (!find_value(app, key, file, value, sizeof value))
        return def;
    return atoi(value);
}

int WritePrivateProfileString(const char *app, const char *key, const char *str, const char *file)
{
    char path[LINE_MAX_LEN], line[LINE_MAX_LEN], name[LINE_MAX_LEN];
    char *text = NULL;
    size_t len = 0;
    int in_section = 0, written = 0;
    FILE *fp, *out;

    unix_path(file, path, sizeof path);
    fp = fopen(path, "r");
    out = open_memstream(&text, &len);
    if (out == NULL) {
        if (fp) fclose(fp);
        return 0;
    }
    while (fp != NULL && fgets(line, sizeof line, fp) != NULL) {
        char copy[LINE_MAX_LEN], *eq;
        strcpy(copy, line);
        if (section_name(copy, name, sizeof name)) {
            if (in_section && !written) {
                fprintf(out, "%s=%s\n", key, str);
                written = 1;
            }
            in_section = strcasecmp(name, app) == 0;
        } else if (in_section && !written && (eq = strchr(copy, '=')) != NULL) {
            *eq = '\0';
            if (strcasecmp(trim(copy), key) == 0) {
                fprintf(out, "%s=%s\n", key, str);
                written = 1;
                continue;
            }
        }
        fputs(line, out);
        if (strchr(line, '\n') == NULL)
            fputc('\n', out);
    }
    if (fp != NULL)
        fclose(fp);
    if (!written) {
        if (!in_section)
            fprintf(out, "[%s]\n", app);
        fprintf(out, "%s=%s\n", key, str);
    }
    fclose(out);

    fp = fopen(path, "w");
    if (fp == NULL) {
        free(text);
        return 0;
    }
    fwrite(text, 1, len, fp);
    fclose(fp);
    free(text);
    return 1;
}
