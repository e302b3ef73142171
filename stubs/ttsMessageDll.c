/* Stand-in for the Windows licence message library ttsMessageDll.dll: the English text for a
   licence code, malloc'd because Mono frees the returned string.
   Linked as _getErrorIndp012 (same length and ELF hash); build.sh renames it to _getErrorInfo@12. */
#include <string.h>

char *getErrorInfo(int code, const char *msg, int reg) __asm__("_getErrorIndp012");
char *getErrorInfo(int code, const char *msg, int reg)
{
    return strdup(code == 10001 ? "User name is empty."
        : code == 10002 ? "Licence code is empty."
        : code == 10003 ? "Licence code error."
        : code == 10004 ? "Cannot register."
        : code == 10053 ? "The system is broken."
        : "Unknown error.");
}
