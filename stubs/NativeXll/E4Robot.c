/* Stand-in for the add-in's native part E4Robot.xll, which computes the ROS_ formulas in the
   spreadsheet program: only the exports the managed add-in imports. They keep what they are
   given; the Kept* exports read it back. */
#include <stdint.h>

static int32_t kept_info[2];
static int64_t kept_language;
static void *kept_handler;

void GetLanguageInfo(int32_t i, int32_t j) { kept_info[0] = i; kept_info[1] = j; }
void RefreshLanguage(int64_t language) { kept_language = language; }
void SetJalvanoHandler(void *handler) { kept_handler = handler; }

int32_t KeptInfo(int32_t which) { return kept_info[which]; }
int64_t KeptLanguage(void) { return kept_language; }
int32_t KeptHandlerSet(void) { return kept_handler != 0; }
