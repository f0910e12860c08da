/* mcadincl.h: the EFI interface that a user library includes; libmcaduser.so implements it. */
#define COMPLEX_SCALAR 1
typedef struct tagCOMPLEXSCALAR { double real, imag; } COMPLEXSCALAR;
typedef long (*LPCFUNCTION)(void *const, const void *const, ...);
typedef struct tagFUNCTIONINFO {
	char *lpstrName, *lpstrParameters, *lpstrDescription;
	LPCFUNCTION lpfnMyCFunction;
	int returnType;
	unsigned nArgs;
	int argType[10];
} FUNCTIONINFO;
void *CreateUserFunction(void *, FUNCTIONINFO *);
int CreateUserErrorMessageTable(void *, unsigned, char **);
char *MathcadAllocate(unsigned);
void MathcadFree(char *);
int isUserInterrupted(void);
