/* Stand-in for advapi32.dll (the Windows service manager) on Linux: the four entries 003's
   ServiceHelper calls, each forwarded to a callback that the C# stand-in (WindowsHost.dll)
   registers. A callback returns a Windows error code (0 = success), which becomes errno, the
   last error that .NET reads for SetLastError = true. */
#include <errno.h>
#include <stdint.h>

typedef int (*callback)(void *handle, const void *name, uint32_t value, void **result);
static callback open_manager, open_service, change_config, close_handle;

void register_callbacks(callback manager, callback service, callback config, callback close) {
    open_manager = manager; open_service = service; change_config = config; close_handle = close;
}

static void *forward(callback call, void *handle, const void *name, uint32_t value) {
    void *result = 0;
    errno = call(handle, name, value, &result);
    return result;
}

void *OpenSCManagerW(const void *machine, const void *database, uint32_t access) { return forward(open_manager, 0, machine, access); }
void *OpenService(void *manager, const char *name, uint32_t access) { return forward(open_service, manager, name, access); }
/* The eight arguments after the start type are not read. */
int ChangeServiceConfig(void *service, uint32_t type, uint32_t start) { forward(change_config, service, 0, start); return errno == 0; }
int CloseServiceHandle(void *handle) { forward(close_handle, handle, 0, 0); return errno == 0; }
