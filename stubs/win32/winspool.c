/*
 * Stand-in for the Windows winspool.drv function SetDefaultPrinter, called through DllImport by
 * GalviTor.PrinterManager. Built as libwinspool.so into bin/ and mapped with a Mono <dllmap>.
 * The printers here are CUPS queues: the name becomes the CUPS default with `lpadmin -d`.
 * As on Windows, a null or empty name keeps the present default; nonzero means success.
 */
#include <stdio.h>
#include <sys/wait.h>
#include <unistd.h>

int SetDefaultPrinter(const char *name)
{
    pid_t pid;
    int status;
    if (!name || !*name) return 1;
    pid = fork();
    if (pid < 0) return 0;
    if (pid == 0) {
        freopen("/dev/null", "w", stdout);
        freopen("/dev/null", "w", stderr);
        execlp("lpadmin", "lpadmin", "-d", name, (char *)NULL);
        _exit(127);
    }
    if (waitpid(pid, &status, 0) < 0) return 0;
    return WIFEXITED(status) && WEXITSTATUS(status) == 0;
}
