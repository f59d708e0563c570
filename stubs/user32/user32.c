/*
 * Stand-in for Windows' USER32.DLL, so that the library runs under Mono, which has no USER32.
 * It is not the real library and holds only the two functions the library calls. The test and
 * example builds compile it with gcc into libUSER32.DLL.so beside their assemblies.
 *
 * RegisterWindowMessageA gives the same number for the same name, compared case-insensitively,
 * and a new one, from 0xC000 up, for a new name. PostMessageA has no message queue here: it posts
 * nothing and returns 0, so a message posted through it never comes back.
 */
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char **names;
static unsigned count;

unsigned RegisterWindowMessageA(const char *name)
{
	unsigned i;

	for (i = 0; i < count; i++)
		if (strcasecmp(names[i], name) == 0)
			return 0xC000 + i;
	names = realloc(names, (count + 1) * sizeof *names);
	names[count] = strdup(name);
	return 0xC000 + count++;
}

int PostMessageA(void *hWnd, unsigned msg, void *wParam, void *lParam)
{
	return 0;
}
