/* Stand-in for the Windows licence library reglib.dll: always refuses.
   Never 0 (registered) and never 10053 (system broken).
   GNU ld reads '@' in a symbol as a version, so the entry point is linked as _checkRegCocrp4
   (same length and same ELF hash) and build.sh renames it to _checkRegCode@4 in the library. */
typedef struct {
    char *userName, *productName, *version, *companyName, *md5LicenseCode;
} RegistrationInfo;

int checkRegCode(RegistrationInfo *r) __asm__("_checkRegCocrp4");
int checkRegCode(RegistrationInfo *r)
{
    if (!r || !r->userName || !r->userName[0])
        return 10001;
    if (!r->md5LicenseCode || !r->md5LicenseCode[0])
        return 10002;
    return 10003;
}

int checkSystemBroken(void) { return 0; }
