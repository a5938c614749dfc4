// Stand-in for Unity.Jobs (IJob, JobHandle; jobs run at once on the calling thread).
using System;

namespace Unity.Jobs
{
    public interface IJob
    {
        void Execute();
    }

    public interface IJobParallelFor
    {
        void Execute(int index);
    }

    public struct JobHandle
    {
        public void Complete() { }

        public bool IsCompleted { get { return true; } }

        public static void ScheduleBatchedJobs() { }

        public static void CompleteAll(ref JobHandle job0, ref JobHandle job1) { }

        public static JobHandle CombineDependencies(JobHandle job0, JobHandle job1) { return default(JobHandle); }

        public static JobHandle CombineDependencies(JobHandle job0, JobHandle job1, JobHandle job2) { return default(JobHandle); }

        public static bool CheckFenceIsDependencyOrDidSyncFence(JobHandle jobHandle, JobHandle dependsOn) { return true; }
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

        public static void Run<T>(this T jobData) where T : struct, IJob
        {
            jobData.Execute();
        }
    }

    public static class IJobParallelForExtensions
    {
        public static JobHandle Schedule<T>(this T jobData, int arrayLength, int innerloopBatchCount, JobHandle dependsOn = default(JobHandle))
            where T : struct, IJobParallelFor
        {
            dependsOn.Complete();
            for (int i = 0; i < arrayLength; i++)
                jobData.Execute(i);
            return default(JobHandle);
        }

        public static void Run<T>(this T jobData, int arrayLength) where T : struct, IJobParallelFor
        {
            for (int i = 0; i < arrayLength; i++)
                jobData.Execute(i);
        }
    }
}
