/* Stand-in for the host editor's C runtime (rb_console_*), which is not to be had here.
   Give it to the C compiler with -include stubs/rb_console.h. */
#include <stdio.h>

static void rb_console_write_number(double value) { printf("%.17g", value); }

static void rb_console_newline(void) { putchar('\n'); }
