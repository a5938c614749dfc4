// Stand-in for Unity.Jobs (IJob, JobHandle; jobs run at once on the calling thread).

namespace Unity.Jobs
{
    public interface IJob
    {
        void Execute();
    }

    public struct JobHandle
    {
        public void Complete() { }

        public bool IsCompleted { get { return true; } }
    }

    public static class IJobExtensions
    {
        // The job runs to completion here; results written to NativeArrays are visible at once.
        public static JobHandle Schedule<T>(this T jobData, JobHandle dependsOn = default(JobHandle)) where T : struct, IJob
        {
            dependsOn.Complete();
            jobData.Execute();
            return default(JobHandle);
        }
    }
}
