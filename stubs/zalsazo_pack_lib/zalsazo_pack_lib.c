/*
 * Stand-in for the native pack library "zalsazo_pack_lib" that 003_Msdk/src/importer.cs binds to
 * with DllImport. It packs files into a package, expands a package into a folder, makes patches
 * (from two folders or two packages) and applies them to a folder or a package, in a format of its
 * own (little-endian):
 *   "ZPK1", uint32 entry count, then per entry: uint8 operation (0 write the file, 1 delete it),
 *   uint16 name length, the name (a path relative to the target folder, '/' between folders),
 *   uint32 data length, the data.
 * A package holds only writes; a patch holds both. Entries are stored: the compression level is
 * taken and not used. Names in a file list are relative to `root` (a folder is taken with all it
 * holds); a patch made from folders names its entries `root` + the name. Each operation reports
 * (name, current, total) to the callback it is handed, or else to the one set by
 * SetProgressCallbackFunc, and GetProgressing gives its progress in percent. Functions return 0
 * on success, -1 when a file can't be read, -2 when a package or patch is malformed, -3 when a
 * file can't be written.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <dirent.h>
#include <sys/stat.h>
#include <unistd.h>

typedef void (*progress_cb)(const char *filename, int cur, int total);

typedef struct {
    uint8_t op;
    char *name;
    uint32_t size;
    unsigned char *data;
} entry;

typedef struct {
    entry *items;
    int count, cap;
} entry_list;

static progress_cb s_callback;
static int s_progress;

static void add_entry(entry_list *list, uint8_t op, const char *name, unsigned char *data, uint32_t size)
{
    if (list->count == list->cap) {
        list->cap = list->cap ? list->cap * 2 : 16;
        list->items = realloc(list->items, sizeof(entry) * list->cap);
    }
    entry *e = &list->items[list->count++];
    e->op = op;
    e->name = strdup(name);
    e->data = data;
    e->size = size;
}

static void free_list(entry_list *list)
{
    for (int i = 0; i < list->count; i++) {
        free(list->items[i].name);
        free(list->items[i].data);
    }
    free(list->items);
    list->items = NULL;
    list->count = list->cap = 0;
}

static int find_entry(entry_list *list, const char *name)
{
    for (int i = 0; i < list->count; i++)
        if (strcmp(list->items[i].name, name) == 0)
            return i;
    return -1;
}

static void join(char *out, size_t n, const char *a, const char *b)
{
    if (a == NULL || a[0] == 0)
        snprintf(out, n, "%s", b);
    else if (b == NULL || b[0] == 0)
        snprintf(out, n, "%s", a);
    else
        snprintf(out, n, "%s%s%s", a, a[strlen(a) - 1] == '/' ? "" : "/", b);
}

static unsigned char *read_file(const char *path, uint32_t *size)
{
    FILE *f = fopen(path, "rb");
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    unsigned char *data = malloc(n > 0 ? n : 1);
    if (n > 0 && fread(data, 1, n, f) != (size_t)n) {
        free(data);
        fclose(f);
        return NULL;
    }
    fclose(f);
    *size = (uint32_t)n;
    return data;
}

static int is_dir(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

static void make_parents(const char *path)
{
    char buf[4096];
    snprintf(buf, sizeof buf, "%s", path);
    for (char *p = buf + 1; *p; p++) {
        if (*p == '/') {
            *p = 0;
            mkdir(buf, 0755);
            *p = '/';
        }
    }
}

/* Adds the file `base`/`name`, or every file under it when it is a folder, as writes named `prefix` + name. */
static int collect(entry_list *list, const char *base, const char *name, const char *prefix)
{
    char path[4096], stored[4096];
    join(path, sizeof path, base, name);
    if (is_dir(path)) {
        DIR *d = opendir(path);
        if (!d)
            return -1;
        struct dirent *de;
        int rc = 0;
        while (rc == 0 && (de = readdir(d)) != NULL) {
            if (strcmp(de->d_name, ".") == 0 || strcmp(de->d_name, "..") == 0)
                continue;
            char sub[4096];
            join(sub, sizeof sub, name, de->d_name);
            rc = collect(list, base, sub, prefix);
        }
        closedir(d);
        return rc;
    }
    uint32_t size;
    unsigned char *data = read_file(path, &size);
    if (!data)
        return -1;
    join(stored, sizeof stored, prefix, name);
    add_entry(list, 0, stored, data, size);
    return 0;
}

static void put32(FILE *f, uint32_t v)
{
    unsigned char b[4] = { v & 0xFF, (v >> 8) & 0xFF, (v >> 16) & 0xFF, v >> 24 };
    fwrite(b, 1, 4, f);
}

static int write_list(entry_list *list, const char *path)
{
    FILE *f = fopen(path, "wb");
    if (!f)
        return -3;
    fwrite("ZPK1", 1, 4, f);
    put32(f, (uint32_t)list->count);
    for (int i = 0; i < list->count; i++) {
        entry *e = &list->items[i];
        uint16_t len = (uint16_t)strlen(e->name);
        unsigned char b[3] = { e->op, len & 0xFF, len >> 8 };
        fwrite(b, 1, 3, f);
        fwrite(e->name, 1, len, f);
        put32(f, e->size);
        fwrite(e->data, 1, e->size, f);
    }
    return fclose(f) == 0 ? 0 : -3;
}

static uint32_t get32(const unsigned char *p)
{
    return p[0] | (p[1] << 8) | (p[2] << 16) | ((uint32_t)p[3] << 24);
}

static int parse(const unsigned char *data, long size, entry_list *list)
{
    if (size < 8 || memcmp(data, "ZPK1", 4) != 0)
        return -2;
    uint32_t count = get32(data + 4);
    long pos = 8;
    for (uint32_t i = 0; i < count; i++) {
        if (pos + 3 > size)
            return -2;
        uint8_t op = data[pos];
        uint16_t len = data[pos + 1] | (data[pos + 2] << 8);
        pos += 3;
        if (op > 1 || pos + len + 4 > size)
            return -2;
        char name[65536];
        memcpy(name, data + pos, len);
        name[len] = 0;
        pos += len;
        uint32_t n = get32(data + pos);
        pos += 4;
        if (pos + (long)n > size)
            return -2;
        unsigned char *copy = malloc(n > 0 ? n : 1);
        memcpy(copy, data + pos, n);
        pos += n;
        add_entry(list, op, name, copy, n);
    }
    return 0;
}

static int load(const char *path, entry_list *list)
{
    uint32_t size;
    unsigned char *data = read_file(path, &size);
    if (!data)
        return -1;
    int rc = parse(data, size, list);
    free(data);
    return rc;
}

static void report(progress_cb cb, const char *name, int cur, int total)
{
    s_progress = total > 0 ? cur * 100 / total : 100;
    if (!cb)
        cb = s_callback;
    if (cb)
        cb(name, cur, total);
}

/* Writes or deletes each entry's file under dir. */
static int apply_to_dir(entry_list *list, const char *dir, progress_cb cb)
{
    s_progress = 0;
    for (int i = 0; i < list->count; i++) {
        entry *e = &list->items[i];
        char path[4096];
        join(path, sizeof path, dir, e->name);
        if (e->op == 1) {
            unlink(path);
        } else {
            make_parents(path);
            FILE *f = fopen(path, "wb");
            if (!f)
                return -3;
            fwrite(e->data, 1, e->size, f);
            if (fclose(f) != 0)
                return -3;
        }
        report(cb, e->name, i + 1, list->count);
    }
    s_progress = 100;
    return 0;
}

/* Adds to patch what turns `from` into `to`: the entries of `to` that `from` lacks or holds otherwise, and deletes for the rest of `from`. */
static void diff(entry_list *from, entry_list *to, entry_list *patch)
{
    for (int i = 0; i < to->count; i++) {
        entry *e = &to->items[i];
        int j = find_entry(from, e->name);
        if (j >= 0 && from->items[j].size == e->size && memcmp(from->items[j].data, e->data, e->size) == 0)
            continue;
        unsigned char *copy = malloc(e->size > 0 ? e->size : 1);
        memcpy(copy, e->data, e->size);
        add_entry(patch, 0, e->name, copy, e->size);
    }
    for (int i = 0; i < from->count; i++)
        if (find_entry(to, from->items[i].name) < 0)
            add_entry(patch, 1, from->items[i].name, NULL, 0);
}

int CreatePackage(char **files, int number, const char *package, const char *root, int compress)
{
    entry_list list = { 0 };
    int rc = 0;
    for (int i = 0; i < number && rc == 0; i++)
        rc = collect(&list, root, files[i], "");
    if (rc == 0)
        rc = write_list(&list, package);
    free_list(&list);
    return rc;
}

int ExpandPackage(const char *package, const char *expandPath, progress_cb cb)
{
    entry_list list = { 0 };
    int rc = load(package, &list);
    if (rc == 0)
        rc = apply_to_dir(&list, expandPath, cb);
    free_list(&list);
    return rc;
}

int ExpandPackageFromBytes(const unsigned char *data, int dataSize, const char *dir)
{
    entry_list list = { 0 };
    int rc = parse(data, dataSize, &list);
    if (rc == 0)
        rc = apply_to_dir(&list, dir, NULL);
    free_list(&list);
    return rc;
}

int CreatePatchFromDiffDir(const char *oldDir, const char *dir, char **includelist, int includeNum, const char *patch, const char *root)
{
    entry_list before = { 0 }, after = { 0 }, out = { 0 };
    int rc = 0;
    for (int i = 0; i < includeNum && rc == 0; i++) {
        char path[4096];
        join(path, sizeof path, oldDir, includelist[i]);
        if (access(path, F_OK) == 0)
            rc = collect(&before, oldDir, includelist[i], root);
        join(path, sizeof path, dir, includelist[i]);
        if (rc == 0 && access(path, F_OK) == 0)
            rc = collect(&after, dir, includelist[i], root);
    }
    if (rc == 0) {
        diff(&before, &after, &out);
        rc = write_list(&out, patch);
    }
    free_list(&before);
    free_list(&after);
    free_list(&out);
    return rc;
}

int CreatePatchFromDiffPatch(const char *pkg0, const char *pkg1, const char *patch)
{
    entry_list before = { 0 }, after = { 0 }, out = { 0 };
    int rc = load(pkg0, &before);
    if (rc == 0)
        rc = load(pkg1, &after);
    if (rc == 0) {
        diff(&before, &after, &out);
        rc = write_list(&out, patch);
    }
    free_list(&before);
    free_list(&after);
    free_list(&out);
    return rc;
}

int ApplyPatchToPackage(const char *patch, const char *package, progress_cb cb)
{
    entry_list changes = { 0 }, pkg = { 0 };
    int rc = load(patch, &changes);
    if (rc == 0)
        rc = load(package, &pkg);
    if (rc == 0) {
        s_progress = 0;
        for (int i = 0; i < changes.count; i++) {
            entry *e = &changes.items[i];
            int j = find_entry(&pkg, e->name);
            if (j >= 0) {
                free(pkg.items[j].name);
                free(pkg.items[j].data);
                pkg.items[j] = pkg.items[--pkg.count];
            }
            if (e->op == 0) {
                add_entry(&pkg, 0, e->name, e->data, e->size);
                e->data = NULL;
            }
            report(cb, e->name, i + 1, changes.count);
        }
        rc = write_list(&pkg, package);
    }
    free_list(&changes);
    free_list(&pkg);
    return rc;
}

int ApplyPatchToFile(const char *patch, const char *dir, progress_cb cb)
{
    return ExpandPackage(patch, dir, cb);
}

int ApplyPatchToFileFromBytes(const unsigned char *data, int dataSize, const char *dir, progress_cb cb)
{
    entry_list list = { 0 };
    int rc = parse(data, dataSize, &list);
    if (rc == 0)
        rc = apply_to_dir(&list, dir, cb);
    free_list(&list);
    return rc;
}

void SetProgressCallbackFunc(progress_cb cb)
{
    s_callback = cb;
}

int GetProgressing(void)
{
    return s_progress;
}
