/*
 * Runs delegates on BackgroundWorker threads and handles completion in the worker's completed
 * event, which the existing comments place on the UI thread. Each call creates its own worker, so
 * calls share no state. The result-returning overload casts the worker's result to T and passes it
 * to the callback, then disposes the worker.
 */
using System;
using System.ComponentModel;
using System.Reflection;
namespace TELNERIX.MCS.Common.Utils
{
    /// <summary>
    /// 异步调用(带有唯一出口、可将结果数据交给主线程更新界面，适用于常用客户端WinForm、WPF等应用程序)
    /// </summary>
    public class AsyncInvokingHelper
    {
        public static AsyncInvokingHelper Instance { get; } = new AsyncInvokingHelper();

        private AsyncInvokingHelper()
        {
        }

        /// <summary>异步调用(无反馈结果)。</summary>
        /// <param name="handler">异步任务(可以采用匿名方法)</param>
        public void AsyncTaskCall(Action handler)
        {
            try
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += (sender, e) =>
                {
                    handler?.Invoke();
                };
                // A handler exception surfaces here, wrapped in TargetInvocationException, not at
                // the call site, because AsyncTaskCall has already returned; the surrounding try
                // only covers setting the worker up.
                bw.RunWorkerCompleted += (sender, e) =>
                {
                    //同带有返回结果的调用读取e.Result一样，把异步任务的异常抛给调用者
                    if (e.Error != null)
                        throw new TargetInvocationException(e.Error);
                };
                bw.RunWorkerAsync();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>异步调用(带有返回结果)。</summary>
        /// <param name="getDataMethod">异步任务(可以采用匿名方法)</param>
        /// <param name="completionHandler">异步任务的结果回调给调用者(可以采用匿名方法)</param>
        public void AsyncTaskCall<T>(Func<T> getDataMethod, Action<T> completionHandler)
        {
            try
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += (sender, e) =>
                {
                    // An exception here is stored by the worker, and reading e.Result in the
                    // completed handler then throws for that run, so the callback is not invoked.
                    e.Result = getDataMethod.Invoke();
                };
                bw.RunWorkerCompleted += (sender, e) =>
                {
                    //这里是UI线程
                    completionHandler.Invoke((T)e.Result);
                    bw.Dispose();
                    bw = null;
                };
                bw.RunWorkerAsync();
            }
            catch (Exception)
            {

                throw;
            }

        }
     
    }
}
