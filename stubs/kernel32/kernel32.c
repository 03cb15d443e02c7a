/* Stand-in for the two profile calls of Windows' kernel32 that INIDatei makes, for Linux, where
 * kernel32 does not exist. Mono loads it as libkernel32.so from the program's folder. The INI work
 * is handed on to GLib's GKeyFile. */
#include <string.h>
#include <glib.h>

static GKeyFile *load(const char *file)
{
	GKeyFile *ini = g_key_file_new();
	GError *error = NULL;
	if (!g_key_file_load_from_file(ini, file, G_KEY_FILE_KEEP_COMMENTS, &error)
		&& !g_error_matches(error, G_FILE_ERROR, G_FILE_ERROR_NOENT)) {
		g_key_file_free(ini);
		ini = NULL;
	}
	g_clear_error(&error);
	return ini;
}

/* Sets the value; a NULL value removes the key, a NULL key the whole section. Non-zero on success. */
int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
	GKeyFile *ini = load(file);
	int ok;
	if (ini == NULL)
		return 0;
	if (key == NULL)
		g_key_file_remove_group(ini, section, NULL);
	else if (value == NULL)
		g_key_file_remove_key(ini, section, key, NULL);
	else
		g_key_file_set_value(ini, section, key, value);
	ok = g_key_file_save_to_file(ini, file, NULL);
	g_key_file_free(ini);
	return ok;
}

/* Copies the value, or def where the file or key is missing, into buffer, cut to size - 1
 * characters; returns the number of characters copied. */
int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer, int size, const char *file)
{
	GKeyFile *ini = load(file);
	gchar *value = ini == NULL ? NULL : g_key_file_get_value(ini, section, key, NULL);
	const char *found = value != NULL ? value : (def != NULL ? def : "");
	int length = 0;
	if (size > 0) {
		length = (int)MIN(strlen(found), (size_t)size - 1);
		memcpy(buffer, found, length);
		buffer[length] = '\0';
	}
	g_free(value);
	if (ini != NULL)
		g_key_file_free(ini);
	return length;
}
