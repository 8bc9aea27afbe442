/* Stand-in for the player's native "__Internal" functions (not the device's own code): built into
 * lib__Internal.so beside the assemblies. Answers from this machine's locale, time-zone and settings;
 * strings are returned malloc'd, as the runtime frees them. */
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

static const char *setting(const char *name, const char *fallback)
{
	const char *value = getenv(name);
	return value && *value ? value : fallback;
}

/* LANG up to the first of the given stop characters: "en_US.UTF-8" gives "en" or "en_US". */
static char *lang_part(const char *stops)
{
	const char *lang = setting("LC_ALL", setting("LANG", ""));
	return strndup(lang, strcspn(lang, stops));
}

char *_CurrentLanguage(void)
{
	return lang_part("_.@");
}

char *_CurrentLocale(void)
{
	return lang_part(".@");
}

/* TZ, else the zone that /etc/localtime links to. */
char *_CurrentTimeZoneName(void)
{
	char link[PATH_MAX] = "";
	const char *tz = getenv("TZ");
	if (tz && *tz)
		return strdup(tz[0] == ':' ? tz + 1 : tz);
	ssize_t n = readlink("/etc/localtime", link, sizeof link - 1);
	link[n > 0 ? n : 0] = '\0';
	const char *zone = strstr(link, "zoneinfo/");
	return strdup(zone ? zone + strlen("zoneinfo/") : link);
}

/* The device clipboard: the file that SAGA_CLIPBOARD names. */
void _SetClipBoard(const char *text)
{
	FILE *f = fopen(setting("SAGA_CLIPBOARD", "/tmp/saga_clipboard"), "w");
	if (!f)
		return;
	fputs(text ? text : "", f);
	fclose(f);
}

/* Whether an app on this machine opens the scheme: SAGA_SCHEMES lists them, comma-separated. */
int _SchemeAvailable(const char *scheme)
{
	char *list = strdup(setting("SAGA_SCHEMES", "")), *save = NULL;
	int found = 0;
	for (char *s = strtok_r(list, ",", &save); s && !found; s = strtok_r(NULL, ",", &save))
		found = scheme && strcmp(s, scheme) == 0;
	free(list);
	return found;
}
