// Shared app-wide state of system-level displays, such as whether a system update is being shown.
namespace AlreTor.BLL.Sys
{
    public class SystemMonitor
    {
        public static SystemMonitor SharedInstance { get; } = new SystemMonitor();

        public bool IsDisplayingSystemUpdate { get; set; }
    }
}
