/* Stand-in for the game's iOS native plug-in: the shutter sound is logged and the album is a folder Album/
 * beside the picture. The album's answer goes back to the game as the engine's UnitySendMessage does. */
#include <errno.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>

typedef void (*SendMessageFn)(const char *object, const char *method, const char *arg);
static SendMessageFn UnitySendMessage;

void UnityRegisterSendMessage(SendMessageFn fn) { UnitySendMessage = fn; }

void _PlaySystemShutterSound(void)
{
    printf("Shutter sound\n");
    fflush(stdout);
}

void _WriteImageToAlbum(const char *path)
{
    char dest[4096];
    const char *slash = strrchr(path, '/');
    const char *error = "";
    int dirLength = slash ? (int)(slash - path) + 1 : 0;
    snprintf(dest, sizeof dest, "%.*sAlbum", dirLength, path);
    mkdir(dest, 0755);
    snprintf(dest + strlen(dest), sizeof dest - strlen(dest), "/%s", path + dirLength);

    FILE *in = fopen(path, "rb"), *out = in ? fopen(dest, "wb") : NULL;
    if (!out) {
        error = strerror(errno);
    } else {
        char buffer[8192];
        size_t n;
        while ((n = fread(buffer, 1, sizeof buffer, in)) > 0) fwrite(buffer, 1, n, out);
    }
    if (in) fclose(in);
    if (out) fclose(out);
    if (UnitySendMessage) UnitySendMessage("CameraRoll", "DidImageWriteToAlbum", error);
}
