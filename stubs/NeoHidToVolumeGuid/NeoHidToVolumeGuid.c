/* Stand-in for the units' maker's NeoHidToVolumeGuid.dll and for kernel32's SetVolumeMountPoint,
 * DeleteVolumeMountPoint and SetLastError, answering from the simulated HID units of stubs/HID:
 * one folder per unit under $HIDXPRESS_UNITS (default /tmp/hidxpress-units), its volume in "volume/".
 * A volume is named \\?\Volume{GUID}\ with the GUID made from the volume folder's device and inode.
 * Mounting swaps the empty mount folder for a link to the volume folder; deleting puts it back.
 * Built with gcc as libNeoHidToVolumeGuid.so; errors are left in errno (Win32 codes). */
#include <dirent.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_DIR_NOT_EMPTY 145
#define ERROR_NOT_A_REPARSE_POINT 4390

static const char *units_folder(void)
{
    const char *folder = getenv("HIDXPRESS_UNITS");
    return folder ? folder : "/tmp/hidxpress-units";
}

/* Writes the volume name of the unit folder into out; 0 when the unit has no volume. */
static int volume_name(const char *unit, char *out, size_t size)
{
    char volume[4096];
    struct stat st;
    snprintf(volume, sizeof volume, "%s/volume", unit);
    if (stat(volume, &st) != 0 || !S_ISDIR(st.st_mode))
        return 0;
    snprintf(out, size, "\\\\?\\Volume{%08x-0000-0000-0000-%012llx}\\",
             (unsigned)st.st_dev, (unsigned long long)st.st_ino);
    return 1;
}

/* A Windows path as a path here: backslashes become slashes, and the trailing one goes. */
static void local_path(const char *path, char *out, size_t size)
{
    size_t n;
    snprintf(out, size, "%s", path);
    for (n = 0; out[n]; n++)
        if (out[n] == '\\')
            out[n] = '/';
    while (n > 1 && out[n - 1] == '/')
        out[--n] = 0;
}

int NeoHidToVolumeGuid(const char *hidPath, char *volumeGuid)
{
    return volume_name(hidPath, volumeGuid, 260);
}

void SetLastError(unsigned code)
{
    errno = (int)code;
}

int SetVolumeMountPoint(const char *mountPoint, const char *volumeName)
{
    char target[4096], unit[4096], name[260];
    DIR *dir, *mount;
    struct dirent *entry;
    int found = 0, empty = 1;

    local_path(mountPoint, target, sizeof target);
    if ((dir = opendir(units_folder())) != NULL)
    {
        while (!found && (entry = readdir(dir)) != NULL)
        {
            if (entry->d_name[0] == '.')
                continue;
            snprintf(unit, sizeof unit, "%s/%s", units_folder(), entry->d_name);
            found = volume_name(unit, name, sizeof name) && strcmp(name, volumeName) == 0;
        }
        closedir(dir);
    }
    if (!found)
    {
        errno = ERROR_FILE_NOT_FOUND;
        return 0;
    }
    if ((mount = opendir(target)) == NULL)
    {
        errno = ERROR_PATH_NOT_FOUND;
        return 0;
    }
    while ((entry = readdir(mount)) != NULL)
        if (strcmp(entry->d_name, ".") != 0 && strcmp(entry->d_name, "..") != 0)
            empty = 0;
    closedir(mount);
    strcat(unit, "/volume");
    if (!empty || rmdir(target) != 0 || symlink(unit, target) != 0)
    {
        errno = ERROR_DIR_NOT_EMPTY;
        return 0;
    }
    return 1;
}

int DeleteVolumeMountPoint(const char *mountPoint)
{
    char target[4096];
    struct stat st;

    local_path(mountPoint, target, sizeof target);
    if (lstat(target, &st) != 0 || !S_ISLNK(st.st_mode) || unlink(target) != 0)
    {
        errno = ERROR_NOT_A_REPARSE_POINT;
        return 0;
    }
    mkdir(target, 0755);
    return 1;
}
