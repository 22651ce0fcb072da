/* Stand-in for the kernel32 / advapi32 / user32 / mpr functions that the parts P/Invoke, for Mono on Linux.
 * stubs/run maps the Windows DLL names onto this library with a Mono dllmap.
 * GetSystemInfo describes this machine as the 64-bit Windows host the parts expect (PROCESSOR_ARCHITECTURE may name another).
 * LogonUser(W) is a sign-in stand-in: it checks DOMAIN\user|password lines of the run's account list (WIN32_ACCOUNTS), no real
 * authentication. CreateProcessAsUserW starts the command line as a child process of this user (a .exe runs under mono).
 * GetGuiResources: processes here hold no Windows GDI or USER objects, so the count is 0.
 * WNetAddConnection2W connects a share \\host\X$ of this machine (any other host is not on the network: ERROR_BAD_NETPATH) for
 * an account of the list (else ERROR_LOGON_FAILURE): the share is the folder X$ of the run folder (RUN_DIR), which Mono reaches
 * as //host/X$, so /host is made a link to the run folder until WNetCancelConnection2 ends the connection; \\host alone
 * (no share) only checks the account.
 * DuplicateToken gives, for a sign-in token, the token Mono's WindowsIdentity takes on Linux, a user id: this process's own, as the
 * accounts of the list are not users of this machine (impersonating one keeps this process's identity). */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <fcntl.h>
#include <unistd.h>
#include <sys/stat.h>
#include <ifaddrs.h>
#include <netdb.h>
#include <arpa/inet.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_BAD_NETPATH 53
#define ERROR_LOGON_FAILURE 1326
#define CREATE_NEW_CONSOLE 0x10

/* Windows' layout: the addresses and the processor mask are pointer-sized. */
typedef struct {
    uint32_t dwOemId, dwPageSize;
    uintptr_t lpMinimumApplicationAddress, lpMaximumApplicationAddress, dwActiveProcessorMask;
    uint32_t dwNumberOfProcessors, dwProcessorType, dwAllocationGranularity;
    uint16_t wProcessorLevel, wProcessorRevision;
} SYSTEM_INFO;

typedef struct { void *hProcess, *hThread; uint32_t dwProcessId, dwThreadId; } PROCESS_INFORMATION;

/* Handles given out here: logon tokens and process/thread handles. */
#define HANDLE_MAGIC 0x57494e33
typedef struct { uint32_t magic; int pid; char user[256]; } Handle;

static Handle *new_handle(int pid, const char *user)
{
    Handle *h = calloc(1, sizeof(Handle));
    h->magic = HANDLE_MAGIC;
    h->pid = pid;
    if (user) snprintf(h->user, sizeof h->user, "%s", user);
    return h;
}

void GetSystemInfo(SYSTEM_INFO *info)
{
    const char *arch = getenv("PROCESSOR_ARCHITECTURE");
    long cpus = sysconf(_SC_NPROCESSORS_ONLN);
    memset(info, 0, sizeof *info);
    info->dwOemId = 9; /* PROCESSOR_ARCHITECTURE_AMD64 */
    info->dwProcessorType = 8664;
    if (arch && strcasecmp(arch, "x86") == 0) { info->dwOemId = 0; info->dwProcessorType = 586; }
    else if (arch && strcasecmp(arch, "IA64") == 0) { info->dwOemId = 6; info->dwProcessorType = 2200; }
    else if (arch && strcasecmp(arch, "ARM64") == 0) { info->dwOemId = 12; info->dwProcessorType = 0; }
    info->dwPageSize = (uint32_t)sysconf(_SC_PAGESIZE);
    info->lpMinimumApplicationAddress = 0x10000;
    info->lpMaximumApplicationAddress = sizeof(void *) == 8 ? 0x7FFFFFFEFFFF : 0x7FFEFFFF;
    info->dwNumberOfProcessors = (uint32_t)(cpus > 0 ? cpus : 1);
    info->dwActiveProcessorMask = info->dwNumberOfProcessors >= 8 * sizeof(uintptr_t) ? ~(uintptr_t)0 : ((uintptr_t)1 << info->dwNumberOfProcessors) - 1;
    info->dwAllocationGranularity = 0x10000;
    info->wProcessorLevel = 6;
}

uint32_t GetGuiResources(void *process, uint32_t flags)
{
    return 0;
}

int CloseHandle(void *handle)
{
    Handle *h = handle;
    if (!h || h->magic != HANDLE_MAGIC) { errno = ERROR_INVALID_HANDLE; return 0; }
    h->magic = 0;
    free(h);
    return 1;
}

/* UTF-16 (Mono's Unicode marshalling) to UTF-8; NULL stays NULL. */
static char *narrow(const uint16_t *w)
{
    size_t n = 0, o = 0;
    char *s;
    if (!w) return NULL;
    while (w[n]) n++;
    s = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) s[o++] = (char)c;
        else if (c < 0x800) { s[o++] = 0xC0 | (c >> 6); s[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { s[o++] = 0xE0 | (c >> 12); s[o++] = 0x80 | ((c >> 6) & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
        else { s[o++] = 0xF0 | (c >> 18); s[o++] = 0x80 | ((c >> 12) & 0x3F); s[o++] = 0x80 | ((c >> 6) & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
    }
    s[o] = 0;
    return s;
}

/* Looks DOMAIN\user up in the account list (user and domain case-insensitive, password exact). */
int LogonUser(const char *user, const char *domain, const char *password, int type, int provider, void **token)
{
    const char *path = getenv("WIN32_ACCOUNTS");
    char line[1024];
    FILE *f = path ? fopen(path, "r") : NULL;
    int ok = 0;
    (void)type; (void)provider;
    *token = NULL;
    while (f && user && fgets(line, sizeof line, f)) {
        char *bar = strchr(line, '|'), *slash = strchr(line, '\\');
        if (!bar || !slash || slash > bar) continue;
        line[strcspn(line, "\r\n")] = 0;
        *slash = *bar = 0;
        if (strcasecmp(line, domain ? domain : "") == 0 && strcasecmp(slash + 1, user) == 0
            && strcmp(bar + 1, password ? password : "") == 0) { ok = 1; break; }
    }
    if (f) fclose(f);
    if (!ok) { errno = ERROR_LOGON_FAILURE; return 0; }
    *token = new_handle(0, user);
    return 1;
}

int LogonUserW(const uint16_t *user, const uint16_t *domain, const uint16_t *password, int type, int provider, void **token)
{
    char *u = narrow(user), *d = narrow(domain), *p = narrow(password);
    int r = LogonUser(u, d, p, type, provider, token);
    int e = errno;
    free(u); free(d); free(p);
    errno = e;
    return r;
}

/* Splits a command line as Windows programs do: blanks separate, quotes group, backslashes escape only quotes. */
static char **split_command_line(const char *cmd, int *argc)
{
    char **argv = calloc(strlen(cmd) / 2 + 4, sizeof(char *));
    char *buf = malloc(strlen(cmd) + 1);
    int n = 0;
    const char *p = cmd;
    while (*p) {
        char *o = buf;
        int quoted = 0;
        while (*p == ' ' || *p == '\t') p++;
        if (!*p) break;
        while (*p && (quoted || (*p != ' ' && *p != '\t'))) {
            int slashes = 0;
            while (*p == '\\') { slashes++; p++; }
            if (*p == '"') {
                for (int i = 0; i < slashes / 2; i++) *o++ = '\\';
                if (slashes % 2) *o++ = '"'; else quoted = !quoted;
                p++;
            } else {
                for (int i = 0; i < slashes; i++) *o++ = '\\';
                if (*p && (quoted || (*p != ' ' && *p != '\t'))) *o++ = *p++;
            }
        }
        *o = 0;
        argv[n++] = strdup(buf);
    }
    free(buf);
    *argc = n;
    return argv;
}

/* The folder of the running program (the first *.exe argument of mono), where Windows looks first. */
static void application_folder(char *dir, size_t size)
{
    char args[8192];
    int fd = open("/proc/self/cmdline", O_RDONLY);
    ssize_t len = fd >= 0 ? read(fd, args, sizeof args - 1) : -1;
    dir[0] = 0;
    if (fd >= 0) close(fd);
    for (ssize_t i = 0; len > 0 && i < len; i += strlen(args + i) + 1) {
        args[len] = 0;
        size_t l = strlen(args + i);
        if (l > 4 && strcasecmp(args + i + l - 4, ".exe") == 0) {
            char *slash = strrchr(args + i, '/');
            if (slash) snprintf(dir, size, "%.*s", (int)(slash - (args + i)), args + i);
            else snprintf(dir, size, ".");
            return;
        }
    }
}

static int found(char *out, size_t size, const char *dir, const char *name, const char *ext)
{
    struct stat st;
    snprintf(out, size, "%s%s%s%s", dir ? dir : "", dir && *dir ? "/" : "", name, ext);
    return stat(out, &st) == 0 && S_ISREG(st.st_mode);
}

/* Finds the program as Windows would: a name with a folder as given; else the program's folder, the working folder, PATH;
 * ".exe" is tried when the name has no extension. */
static int find_program(const char *name, const char *cwd, char *out, size_t size)
{
    const char *exts[] = { "", ".exe" };
    char appdir[4096], *path, *dir, *save;
    int has_ext = strrchr(name, '.') > strrchr(name, '/');
    if (strchr(name, '/') || strchr(name, '\\')) {
        char *copy = strdup(name);
        for (char *c = copy; *c; c++) if (*c == '\\') *c = '/';
        for (int e = 0; e < 2; e++) if ((e == 0 || !has_ext) && found(out, size, NULL, copy, exts[e])) { free(copy); return 1; }
        free(copy);
        return 0;
    }
    application_folder(appdir, sizeof appdir);
    for (int e = 0; e < 2; e++) {
        if (e == 0 && !has_ext) continue;
        if ((*appdir && found(out, size, appdir, name, exts[e])) || found(out, size, cwd, name, exts[e])) return 1;
        path = strdup(getenv("PATH") ? getenv("PATH") : "");
        for (dir = strtok_r(path, ":", &save); dir; dir = strtok_r(NULL, ":", &save))
            if (found(out, size, dir, name, exts[e])) { free(path); return 1; }
        free(path);
    }
    return 0;
}

int CreateProcessAsUserW(void *token, const uint16_t *application, uint16_t *command_line, void *process_attributes,
                         void *thread_attributes, int inherit_handles, int flags, void *environment,
                         const uint16_t *current_directory, void *startup_info, PROCESS_INFORMATION *info)
{
    char *app = narrow(application), *cmd = narrow(command_line), *cwd = narrow(current_directory);
    char program[4096], here[4096];
    int argc, pid;
    char **argv = split_command_line(cmd ? cmd : "", &argc);
    Handle *user = token;
    (void)process_attributes; (void)thread_attributes; (void)inherit_handles; (void)environment; (void)startup_info;
    if (!user || user->magic != HANDLE_MAGIC) { errno = ERROR_INVALID_HANDLE; return 0; }
    if (!getcwd(here, sizeof here)) here[0] = 0;
    if (!find_program(app ? app : (argc ? argv[0] : ""), cwd ? cwd : here, program, sizeof program)) {
        free(app); free(cmd); free(cwd);
        errno = ERROR_FILE_NOT_FOUND;
        return 0;
    }
    pid = fork();
    free(app); free(cmd); free(cwd);
    if (pid == 0) {
        char **args = calloc(argc + 3, sizeof(char *));
        int n = 0, l = strlen(program);
        if (l > 4 && strcasecmp(program + l - 4, ".exe") == 0) args[n++] = "mono";
        args[n++] = program;
        for (int i = 1; i < argc; i++) args[n++] = argv[i];
        if (cwd && chdir(cwd) != 0) _exit(127);
        if (flags & CREATE_NEW_CONSOLE) { /* a console of its own: nobody's terminal or pipes */
            int null = open("/dev/null", O_RDWR);
            setsid();
            dup2(null, 0); dup2(null, 1); dup2(null, 2);
        }
        execvp(args[0], args);
        _exit(127);
    }
    for (int i = 0; i < argc; i++) free(argv[i]);
    free(argv);
    if (pid < 0) return 0;
    info->hProcess = new_handle(pid, user->user);
    info->hThread = new_handle(pid, user->user);
    info->dwProcessId = (uint32_t)pid;
    info->dwThreadId = (uint32_t)pid;
    return 1;
}

/* The NETRESOURCEW the parts pass: four ints, then four UTF-16 strings. */
typedef struct { int32_t dwScope, dwType, dwDisplayType, dwUsage; uint16_t *lpLocalName, *lpRemoteName, *lpComment, *lpProvider; } NETRESOURCEW;

/* Whether a host name or address is this machine. */
static int this_machine(const char *host)
{
    char name[256] = "";
    struct ifaddrs *list, *a;
    struct addrinfo *found = NULL, *i;
    int mine = !strcasecmp(host, ".") || !strcasecmp(host, "localhost") || !strncmp(host, "127.", 4);
    gethostname(name, sizeof name);
    mine = mine || !strcasecmp(host, name);
    if (!mine && getaddrinfo(host, NULL, NULL, &found) == 0 && getifaddrs(&list) == 0) {
        for (i = found; i && !mine; i = i->ai_next) {
            char y[INET6_ADDRSTRLEN] = "";
            getnameinfo(i->ai_addr, i->ai_addrlen, y, sizeof y, NULL, 0, NI_NUMERICHOST);
            mine = !strncmp(y, "127.", 4);
            for (a = list; a && !mine; a = a->ifa_next) {
                char x[INET6_ADDRSTRLEN] = "";
                if (!a->ifa_addr || a->ifa_addr->sa_family != i->ai_family) continue;
                getnameinfo(a->ifa_addr, i->ai_addrlen, x, sizeof x, NULL, 0, NI_NUMERICHOST);
                mine = !strcmp(x, y);
            }
        }
        freeifaddrs(list);
    }
    if (found) freeaddrinfo(found);
    return mine;
}

/* "\\host\share..." to host and share (the share's folder name). */
static int unc(const char *path, char *host, char *share)
{
    const char *h = path + 2, *e;
    if (strncmp(path, "\\\\", 2)) return 0;
    if (!(e = strchr(h, '\\'))) e = h + strlen(h);
    snprintf(host, 256, "%.*s", (int)(e - h), h);
    snprintf(share, 256, "%.*s", *e ? (int)strcspn(e + 1, "\\") : 0, *e ? e + 1 : e);
    return 1;
}

int WNetAddConnection2W(NETRESOURCEW *resource, const uint16_t *password, const uint16_t *user, int flags)
{
    char *path = narrow(resource->lpRemoteName), *account = narrow(user), *secret = narrow(password);
    char host[256], share[256], folder[4096], link[300];
    char *slash = account ? strchr(account, '\\') : NULL;
    const char *run = getenv("RUN_DIR");
    void *token = NULL;
    int result = 0;
    (void)flags;
    if (slash) *slash = 0;
    if (!path || !unc(path, host, share) || !this_machine(host) || !run) result = ERROR_BAD_NETPATH;
    else if (!LogonUser(slash ? slash + 1 : account, slash ? account : "", secret, 0, 0, &token)) result = ERROR_LOGON_FAILURE;
    else if (CloseHandle(token) && *share) {
        snprintf(folder, sizeof folder, "%s/%s", run, share);
        mkdir(folder, 0755);
        snprintf(link, sizeof link, "/%s", host);
        unlink(link);
        if (symlink(run, link)) result = ERROR_BAD_NETPATH;
    }
    free(path); free(account); free(secret);
    return result;
}

int WNetCancelConnection2(const char *name, int flags, int force)
{
    char host[256], share[256], link[300];
    struct stat st;
    (void)flags; (void)force;
    if (!name || !unc(name, host, share)) return ERROR_BAD_NETPATH;
    snprintf(link, sizeof link, "/%s", host);
    if (lstat(link, &st) == 0 && S_ISLNK(st.st_mode)) unlink(link);
    return 0;
}

int DuplicateToken(void *token, int level, void **duplicate)
{
    Handle *h = token;
    (void)level;
    if (!h || h->magic != HANDLE_MAGIC) { errno = ERROR_INVALID_HANDLE; return 0; }
    *duplicate = (void *)(intptr_t)getuid();
    return 1;
}
