/*
 * Stand-in for Windows' netapi32 (NetWkstaGetInfo, NetServerEnum, NetShareEnum, NetApiBufferFree),
 * built into libnetapi32.so so that nsSELTALIAWin32API's [DllImport("netapi32.dll")] runs under Mono.
 * Only the info levels that SELTALIAWin32API asks for: workstation 100, server 100, share 1.
 *
 * The network is the folder named by the environment variable NETAPI32_NETWORK: the folder's own
 * name is the workgroup, each folder in it is a computer, and each folder inside a computer's
 * folder is a share ("NAME$" is a hidden one). Unset: an empty network (workgroup "WORKGROUP").
 * A value that names no folder: NetServerEnum answers ERROR_NO_BROWSER_SERVERS_FOUND.
 * Strings are UTF-16, as the Windows API has them.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <sys/stat.h>

#define NERR_Success 0
#define ERROR_BAD_NETPATH 53
#define ERROR_INVALID_LEVEL 124
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_NO_BROWSER_SERVERS_FOUND 6118
#define PLATFORM_ID_NT 500
#define MAX_NAMES 256
#define NAME_LEN 256

typedef uint16_t WCHAR;

typedef struct { uint32_t wki100_platform_id; WCHAR *wki100_computername; WCHAR *wki100_langroup;
	uint32_t wki100_ver_major; uint32_t wki100_ver_minor; } WKSTA_INFO_100;
typedef struct { uint32_t sv100_platform_id; WCHAR *sv100_name; } SERVER_INFO_100;
typedef struct { WCHAR *shi1_netname; uint32_t shi1_type; WCHAR *shi1_remark; } SHARE_INFO_1;

/* UTF-16 (BMP) to UTF-8 */
static void to_utf8(const WCHAR *src, char *dst, size_t size)
{
	size_t n = 0;
	for (; src && *src && n + 4 < size; src++) {
		WCHAR c = *src;
		if (c < 0x80) dst[n++] = (char)c;
		else if (c < 0x800) { dst[n++] = 0xC0 | (c >> 6); dst[n++] = 0x80 | (c & 0x3F); }
		else { dst[n++] = 0xE0 | (c >> 12); dst[n++] = 0x80 | ((c >> 6) & 0x3F); dst[n++] = 0x80 | (c & 0x3F); }
	}
	dst[n] = 0;
}

/* UTF-8 to UTF-16 (BMP); returns the number of WCHARs written, with the terminating 0 */
static size_t to_utf16(const char *src, WCHAR *dst)
{
	size_t n = 0;
	const unsigned char *s = (const unsigned char *)src;
	while (*s) {
		if (*s < 0x80) dst[n++] = *s++;
		else if ((*s & 0xE0) == 0xC0) { dst[n++] = ((s[0] & 0x1F) << 6) | (s[1] & 0x3F); s += 2; }
		else { dst[n++] = ((s[0] & 0x0F) << 12) | ((s[1] & 0x3F) << 6) | (s[2] & 0x3F); s += (*s & 0xF0) == 0xE0 ? 3 : 4; }
	}
	dst[n++] = 0;
	return n;
}

/* The folders in a folder, sorted; -1 if it can't be read */
static int list_folders(const char *path, char names[][NAME_LEN])
{
	DIR *dir = opendir(path);
	struct dirent *ent;
	struct stat st;
	char full[4096];
	int count = 0;
	if (!dir) return -1;
	while ((ent = readdir(dir)) && count < MAX_NAMES) {
		if (ent->d_name[0] == '.') continue;
		snprintf(full, sizeof full, "%s/%s", path, ent->d_name);
		if (stat(full, &st) == 0 && S_ISDIR(st.st_mode)) snprintf(names[count++], NAME_LEN, "%s", ent->d_name);
	}
	closedir(dir);
	qsort(names, count, NAME_LEN, (int (*)(const void *, const void *))strcmp);
	return count;
}

static const char *network(void)
{
	const char *net = getenv("NETAPI32_NETWORK");
	return (net && *net) ? net : NULL;
}

static void workgroup(char *name, size_t size)
{
	const char *net = network(), *last;
	if (!net) { strncpy(name, "WORKGROUP", size - 1); return; }
	strncpy(name, net, size - 1);
	while (strlen(name) > 1 && name[strlen(name) - 1] == '/') name[strlen(name) - 1] = 0;
	last = strrchr(name, '/');
	if (last) memmove(name, last + 1, strlen(last + 1) + 1);
}

/* One block: count structs of struct_size, then the names in UTF-16 behind them */
static void *alloc_names(int count, size_t struct_size, char names[][NAME_LEN], WCHAR **out)
{
	size_t total = count * struct_size;
	char *buf;
	WCHAR *str;
	int i;
	for (i = 0; i < count; i++) total += (strlen(names[i]) + 1) * sizeof(WCHAR);
	buf = calloc(1, total + sizeof(WCHAR));
	if (!buf) return NULL;
	str = (WCHAR *)(buf + count * struct_size);
	for (i = 0; i < count; i++) { out[i] = str; str += to_utf16(names[i], str); }
	return buf;
}

uint32_t NetApiBufferFree(void *buffer)
{
	free(buffer);
	return NERR_Success;
}

uint32_t NetWkstaGetInfo(const WCHAR *servername, uint32_t level, uint8_t **bufptr)
{
	char host[NAME_LEN] = { 0 }, group[NAME_LEN];
	WKSTA_INFO_100 *info;
	(void)servername;
	if (level != 100) return ERROR_INVALID_LEVEL;
	gethostname(host, NAME_LEN - 1);
	workgroup(group, NAME_LEN);
	info = calloc(1, sizeof *info + (strlen(host) + strlen(group) + 2) * sizeof(WCHAR));
	if (!info) return ERROR_NOT_ENOUGH_MEMORY;
	info->wki100_platform_id = PLATFORM_ID_NT;
	info->wki100_computername = (WCHAR *)(info + 1);
	info->wki100_langroup = info->wki100_computername + to_utf16(host, info->wki100_computername);
	to_utf16(group, info->wki100_langroup);
	info->wki100_ver_major = 10;
	*bufptr = (uint8_t *)info;
	return NERR_Success;
}

uint32_t NetServerEnum(const WCHAR *servername, uint32_t level, uint8_t **bufptr, int32_t prefmaxlen,
	uint32_t *entriesread, uint32_t *totalentries, uint32_t servertype, const WCHAR *domain, uint32_t *resume_handle)
{
	static char names[MAX_NAMES][NAME_LEN];
	WCHAR *str[MAX_NAMES];
	char group[NAME_LEN], wanted[NAME_LEN];
	SERVER_INFO_100 *info;
	int count = 0, i;
	(void)servername; (void)prefmaxlen; (void)servertype; (void)resume_handle;
	if (level != 100) return ERROR_INVALID_LEVEL;
	*bufptr = NULL;
	*entriesread = *totalentries = 0;
	if (network()) {
		workgroup(group, sizeof group);
		to_utf8(domain, wanted, sizeof wanted);
		count = list_folders(network(), names);
		if (count < 0 || (*wanted && strcasecmp(wanted, group) != 0)) return ERROR_NO_BROWSER_SERVERS_FOUND;
	}
	info = alloc_names(count, sizeof *info, names, str);
	if (!info) return ERROR_NOT_ENOUGH_MEMORY;
	for (i = 0; i < count; i++) { info[i].sv100_platform_id = PLATFORM_ID_NT; info[i].sv100_name = str[i]; }
	*bufptr = (uint8_t *)info;
	*entriesread = *totalentries = count;
	return NERR_Success;
}

uint32_t NetShareEnum(const WCHAR *servername, uint32_t level, uint8_t **bufptr, int32_t prefmaxlen,
	uint32_t *entriesread, uint32_t *totalentries, uint32_t *resume_handle)
{
	static char names[MAX_NAMES][NAME_LEN];
	WCHAR *str[MAX_NAMES];
	char server[NAME_LEN], path[4096];
	const char *name = server;
	SHARE_INFO_1 *info;
	int count, i;
	(void)prefmaxlen; (void)resume_handle;
	if (level != 1) return ERROR_INVALID_LEVEL;
	*bufptr = NULL;
	*entriesread = *totalentries = 0;
	to_utf8(servername, server, sizeof server);
	while (*name == '\\') name++;
	if (!network() || !*name || strchr(name, '/')) return ERROR_BAD_NETPATH;
	snprintf(path, sizeof path, "%s/%s", network(), name);
	count = list_folders(path, names);
	if (count < 0) return ERROR_BAD_NETPATH;
	info = alloc_names(count, sizeof *info, names, str);
	if (!info) return ERROR_NOT_ENOUGH_MEMORY;
	for (i = 0; i < count; i++) { info[i].shi1_netname = str[i]; info[i].shi1_type = 0; info[i].shi1_remark = str[i] + strlen(names[i]); }
	*bufptr = (uint8_t *)info;
	*entriesread = *totalentries = count;
	return NERR_Success;
}
