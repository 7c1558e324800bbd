/*
 * Keeps per-type handler lists in two dictionaries, one for handlers without a result and one for
 * handlers returning a value, each guarded by locking the dictionary itself. Register wraps typed
 * delegates as object-taking ones; send and post snapshot the list for the message's exact runtime
 * type and invoke it outside the lock. A handler registered for a base type therefore does not
 * receive derived messages.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace MvvmLight.Message
{
    public class Messager : IMessager
    {
        #region filed
        private readonly Dictionary<Type, List<Action<object>>> _dictActions = new Dictionary<Type, List<Action<object>>>();
        private readonly Dictionary<Type, List<Func<object, object>>> _dictFuncs = new Dictionary<Type, List<Func<object, object>>>();

        private static IMessager _default = null;
        private static object _defaultLock = new object();
        /// <summary>
        /// Created lazily inside the lock on first read; assigning null is ignored, so the getter
        /// never returns null.
        /// </summary>
        public  static IMessager Default
        {
            get
            {
                lock(_defaultLock)
                {
                    if(_default==null)
                    {
                        _default = new Messager();
                    }
                }
                return _default;
            }
            set
            {
                if (value != null)
                    _default = value;
            }
        }
        #endregion

        #region Method

        public void Register<TMessage>(Action<TMessage> action)
        {
            register(typeof(TMessage),
                obj =>
                { 
                    action?.Invoke((TMessage)obj);
                });
        }
        /// <summary>
        /// The lambda returns a value, so C# picks the Func overload of register and the handler
        /// lands in the list used by the two-type-argument send and post.
        /// </summary>
        public void Register<TMessage, TReturn>(Func<TMessage, TReturn> func)
        {
            register(typeof(TMessage), obj => func.Invoke((TMessage)obj));
        }
        /// <summary>
        /// Empties both lists for the type but keeps the keys; an unknown type is a no-op.
        /// </summary>
        public void Unregister(Type messageType)
        {
            lock(_dictFuncs)
            {
                if (_dictFuncs.ContainsKey(messageType))
                {
                    _dictFuncs[messageType].Clear();
                }
            }
            lock(_dictActions)
            {
                if (_dictActions.ContainsKey(messageType))
                {
                    _dictActions[messageType].Clear();
                }
            }

        }


        //发送推送
        public void PostMessage<TMessage>(TMessage message)
        {
            try
            {
                Type t = message.GetType();
                // The snapshot is taken when the work item runs, not when it is queued, so
                // handlers registered in between are included; each handler's exception is
                // swallowed so the rest still run.
                ThreadPool.QueueUserWorkItem(state =>
                {
                    foreach (Action<object> act in copyHandlers(_dictActions, t))
                    {
                        if (act == null) continue;
                        try
                        {
                            act.Invoke(message);
                        }
                        catch (Exception)
                        {
                        }
                    }
                });
            }
            catch (Exception)
            {
            }
        }
        public void PostMessage<TMessage, TReturn>(TMessage message, Action<TReturn> action)
        {
            try
            {
                Type t = message.GetType();
                ThreadPool.QueueUserWorkItem(state =>
                {
                    foreach (Func<object, object> func in copyHandlers(_dictFuncs, t))
                    {
                        try
                        {
                            // Every registered function runs on the pool thread and each result
                            // goes to the callback, so the callback may fire several times, or
                            // never.
                            action?.Invoke((TReturn)func?.Invoke(message));
                        }
                        catch (Exception)
                        {
                        }
                    }
                });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Every handler runs in registration order even if earlier ones throw; their exceptions
        /// are then rethrown together as one AggregateException. A null message makes GetType throw
        /// inside the outer try, so no handler runs and nothing is thrown.
        /// </summary>
        public void SendMessage<TMessage>(TMessage message)
        {
            List<Exception> errors = new List<Exception>();
            try
            {
                Type t = message.GetType();
                foreach (Action<object> act in copyHandlers(_dictActions, t))
                {
                    if (act == null) continue;
                    try
                    {
                        act.Invoke(message);
                    }
                    catch (Exception ex)
                    {
                        errors.Add(ex);
                    }
                }
            }
            catch (Exception)
            {
            }
            if (errors.Count > 0) throw new AggregateException(errors);
        }
        public TReturn SendMessage<TMessage, TReturn>(TMessage message)
        {
            Func<object, object>[] funcs = new Func<object, object>[0];
            try
            {
                Type t = message.GetType();
                funcs = copyHandlers(_dictFuncs, t);
            }
            catch (Exception)
            {
            }
            // Only the first registered function is called because the loop returns on its first
            // pass: with A and B registered, only A's result comes back; with none,
            // default(TReturn) is returned.
            foreach (Func<object, object> func in funcs)
            {
                return (TReturn)func?.Invoke(message);
            }
            return default(TReturn);
        }
        #endregion

        #region private method
        /// <summary>
        /// 在锁内复制处理函数，锁外再逐个执行
        /// </summary>
        private static T[] copyHandlers<T>(Dictionary<Type, List<T>> dict, Type t)
        {
            // Copying under the lock lets handlers register or unregister during dispatch without
            // altering the array being iterated.
            lock (dict)
            {
                return dict.ContainsKey(t) ? dict[t].ToArray() : new T[0];
            }
        }
        private void register(Type t, Action<object> act)
        {
            lock (_dictActions)
            {
                if (_dictActions.ContainsKey(t))
                {
                    if (_dictActions[t] == null)
                    {
                        _dictActions[t] = new List<Action<object>>();
                    }
                    _dictActions[t].Add(act);
                }
                else
                {
                    _dictActions[t] = new List<Action<object>>();
                    _dictActions[t].Add(act);
                }
            }
        }
        private void register(Type t, Func<object, object> func)
        {
            lock (_dictFuncs)
            {
                if (_dictFuncs.ContainsKey(t))
                {
                    if (_dictFuncs[t] == null)
                    {
                        _dictFuncs[t] = new List<Func<object, object>>();
                    }
                    _dictFuncs[t].Add(func);
                }
                else
                {
                    _dictFuncs[t] = new List<Func<object, object>>();
                    _dictFuncs[t].Add(func);
                }
            }
        }
        #endregion

    }
}
