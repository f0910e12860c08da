/* The sample EFI library of the tests: div(a, b) on complex scalars. */
#include "mcadincl.h"
static char *errors[] = { "division by zero" };
static long divide(COMPLEXSCALAR *const result, const COMPLEXSCALAR *const a, const COMPLEXSCALAR *const b)
{
	double d = b->real * b->real + b->imag * b->imag;
	if (d == 0)
		return 1;
	result->real = (a->real * b->real + a->imag * b->imag) / d;
	result->imag = (a->imag * b->real - a->real * b->imag) / d;
	return 0;
}
static FUNCTIONINFO info = { "div", "a,b", "returns a/b", (LPCFUNCTION)divide, COMPLEX_SCALAR, 2, { COMPLEX_SCALAR, COMPLEX_SCALAR } };
static FUNCTIONINFO refused = { "rows", "m", "takes an array", (LPCFUNCTION)divide, COMPLEX_SCALAR, 1, { 2 } };
int DllEntryPoint(void *hinst, unsigned reason, void *reserved)
{
	if (reason == 1) {
		CreateUserErrorMessageTable(hinst, 1, errors);
		MathcadFree(MathcadAllocate(16));
		if (!isUserInterrupted())
			CreateUserFunction(hinst, &info);
		CreateUserFunction(hinst, &refused);
	}
	return 1;
}
