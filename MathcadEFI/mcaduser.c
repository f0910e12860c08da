/* libmcaduser.so: the EFI entry points of mcadincl.h, handed on to СEFIManager. */
#include <stdlib.h>
#include "mcadincl.h"
static void *(*createUserFunction)(void *, FUNCTIONINFO *);
static int (*createUserErrorMessageTable)(void *, unsigned, char **);
static void (*mathcadFree)(char *);
static int (*userInterrupted)(void);
void SetManager(void **entryPoints)
{
	createUserFunction = entryPoints[0];
	createUserErrorMessageTable = entryPoints[1];
	mathcadFree = entryPoints[2];
	userInterrupted = entryPoints[3];
}
void *CreateUserFunction(void *hinst, FUNCTIONINFO *info) { return createUserFunction(hinst, info); }
int CreateUserErrorMessageTable(void *hinst, unsigned count, char **messages) { return createUserErrorMessageTable(hinst, count, messages); }
char *MathcadAllocate(unsigned size) { return malloc(size); }
void MathcadFree(char *address) { mathcadFree(address); }
int isUserInterrupted(void) { return userInterrupted(); }
