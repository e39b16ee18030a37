/*
 * Disposable platform query for total memory size and a Low, Medium or High memory tier.
 */
using System;

namespace VeldeFen.Library.Utils.Memory
{
    public interface IMemoryPlatform : IDisposable
    {
        long GetTotalSize();
        MemorySettingInfo GetMemorySettings();
    }

    public enum MemorySettingInfo
    {
        Low, Medium, High, 
    }
}
