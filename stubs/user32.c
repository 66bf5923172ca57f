/* Stand-in for Windows' user32.dll: ExitWindowsEx prints its arguments and ends nothing. */
#include <stdio.h>

int ExitWindowsEx(unsigned int flags, unsigned int reason)
{
    printf("ExitWindowsEx(%u, %u)\n", flags, reason);
    fflush(stdout);
    return 1;
}
