/* Stand-in for gsensor.dll, the driver of the phone's acceleration sensor, which does not
   exist here. A sensor is present when the environment variable GSENSOR_FILE is set; each
   read gives the three numbers "X Y Z" (m/s^2) that this file holds at that moment, and no
   reading when the file is missing or does not hold them. */
#include <stdio.h>
#include <stdlib.h>

int GSensorPresent(void)
{
	return getenv("GSENSOR_FILE") != NULL;
}

int GSensorRead(double *x, double *y, double *z)
{
	const char *path = getenv("GSENSOR_FILE");
	FILE *file = path ? fopen(path, "r") : NULL;
	int count = 0;

	if (file)
	{
		count = fscanf(file, "%lf %lf %lf", x, y, z);
		fclose(file);
	}
	return count == 3;
}
