/*
 * Runs delegates on the WPF UI thread from any thread, calling them directly when already there
 * and otherwise marshalling through the captured Dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace MvvmLight.Threading
{
    /// <summary>
    /// 调度器帮助类
    /// 后台线程调用UI线程执行函数
    /// </summary>
    public class DispatcherHelper
    {
        private static DispatcherHelper _defaultDispatcher;

        #region ctor
        public DispatcherHelper()
        {
            // Requires a running WPF Application; without one Application.Current is null and this
            // throws NullReferenceException.
            this.UIDispatcher = Application.Current.Dispatcher;
        }
        #endregion
        #region Property
        /// <summary>
        /// 获得默认的调度器
        /// </summary>
        public static DispatcherHelper DefaultDispatcher
        {
            get
            {
                // Built on first read, capturing the application dispatcher at that moment; later
                // reads return the same instance.
                if (_defaultDispatcher == null)
                {
                    _defaultDispatcher = new DispatcherHelper();
                }
                return _defaultDispatcher;
            }
        }
        /// <summary>
        /// Settable so another dispatcher can be supplied; both Check methods throw when it is
        /// null.
        /// </summary>
        public Dispatcher UIDispatcher { get; set; }
        #endregion

        #region Method
        /// <summary>
        /// 同步委托
        /// </summary>
        /// <param name="action">执行的委托</param>
        public void CheckInvoke(Action action)
        {
            if (action == null) return;
            if (this.UIDispatcher == null)
            {
                throw new ArgumentNullException("the Dispatcher cannot is null",new Exception());
            }
            if (this.UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                // Blocks the caller until the UI thread has run the action; exceptions from the
                // action reach the caller.
                this.UIDispatcher.Invoke(action);
            }
        }
        /// <summary>
        /// 异步委托
        /// </summary>
        /// <param name="action">执行的委托</param>
        public void CheckBeginInvoke(Action action)
        {
            if (action == null) return;
            if (this.UIDispatcher== null)
            {
                throw new ArgumentNullException("the Dispatcher cannot is null", new Exception());
            }
            // On the UI thread the action runs before this returns, so callers cannot rely on
            // deferral; elsewhere it is queued.
            if (this.UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                this.UIDispatcher.BeginInvoke(action);
            }
        }
        #endregion
    }
}
