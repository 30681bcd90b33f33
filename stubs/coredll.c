/* Stand-in for coredll.dll, the Windows CE system library, which does not exist here.
   Only the call the program makes: SystemIdleTimerReset, which on the phone keeps the
   screen awake; here it says on standard error that it was called. */
#include <stdio.h>

void SystemIdleTimerReset(void)
{
	fprintf(stderr, "coredll: SystemIdleTimerReset called\n");
}
