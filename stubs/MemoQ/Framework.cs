// Stand-in for memoQ's SDK (the host program's assemblies): the add-in module interfaces.
namespace MemoQ.Addins.Common.Framework
{
    public interface IModuleEnvironment
    {
    }

    public interface IModule
    {
        void Initialize(IModuleEnvironment env);
        void Cleanup();
        bool IsActivated { get; }
    }
}
