/*
 * Stand-in for the kernel32 symbolic-link calls of Windows, so that HyperVFileMgr can make and read
 * real links on Linux under Mono. Not Windows code: symlink(2) and realpath(3) do the work.
 * Build: gcc -shared -fPIC -o stubs/libkernel32.so stubs/kernel32.c
 * Load: LD_PRELOAD=$PWD/stubs/libkernel32.so (Mono looks kernel32.dll up in the process's own symbols).
 * Strings arrive and leave as UTF-16; a handle is the resolved path, freed by CloseHandle.
 */
#include <iconv.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* Converts len bytes of in; the result ends in zeros and its length in bytes goes to outlen. */
static char *convert(const char *to, const char *from, const char *in, size_t len, size_t *outlen)
{
	size_t left = len * 2 + 4;
	char *out = calloc(1, left), *p = out, *src = (char *)in;
	iconv_t cd = iconv_open(to, from);
	iconv(cd, &src, &len, &p, &left);
	iconv_close(cd);
	*outlen = p - out;
	return out;
}

static char *to_utf8(const uint16_t *s)
{
	size_t n = 0, outlen;
	while (s[n])
		n++;
	return convert("UTF-8", "UTF-16LE", (const char *)s, n * 2, &outlen);
}

unsigned char CreateSymbolicLinkW(const uint16_t *link, const uint16_t *target, uint32_t flags)
{
	char *l = to_utf8(link), *t = to_utf8(target);
	int rc = symlink(t, l);
	free(l);
	free(t);
	return rc == 0;
}

void *CreateFileW(const uint16_t *name, uint32_t access, uint32_t share, void *security, uint32_t disposition, uint32_t flags, void *template)
{
	char *n = to_utf8(name), *resolved = realpath(n, NULL);
	free(n);
	return resolved ? resolved : (void *)-1;
}

uint32_t GetFinalPathNameByHandleW(void *handle, uint16_t *buffer, uint32_t size, uint32_t flags)
{
	size_t bytes;
	char *path = convert("UTF-16LE", "UTF-8", handle, strlen(handle), &bytes);
	uint32_t units = bytes / 2;
	if (size > units)
		memcpy(buffer, path, (units + 1) * 2);
	free(path);
	return size > units ? units : units + 1;
}

int CloseHandle(void *handle)
{
	free(handle);
	return 1;
}
