/*
 * Holds a process-wide registry of messagers keyed by a tag string, so view models that look up
 * the same tag share one bus.
 */
using System;
using System.Collections.Generic;

namespace MvvmLight.Message
{
    /// <summary>
    /// 一个 Messager 对应多个ViewModel
    /// MessagerManager管理所有消息
    /// </summary>
    public class MessagerManager
    {
        private static Dictionary<string, IMessager> _messagerDict = new Dictionary<string, IMessager>();
        public static Dictionary<string, IMessager> Messagers { get { return _messagerDict; } }
        /// <summary>
        /// 添加messager，多个ViewModel对应一个messager
        /// </summary>
        public static void AddMessager(IMessager messager, string iTag, bool bOverrided = false)
        {
            if (messager == null) throw new ArgumentNullException("the Messager Cannot Null");
            if (string.IsNullOrEmpty(iTag)) throw new ArgumentNullException("the Tag Cannot Null");
            // An existing tag is kept silently unless bOverrided is true, in which case the old
            // messager is replaced.
            if (!(_messagerDict.ContainsKey(iTag)))
            {
                _messagerDict.Add(iTag, messager);
            }
            else if (bOverrided)
            {
                _messagerDict.Remove(iTag);
                _messagerDict.Add(iTag, messager);
            }
        }
        public static void AddMessager(string iTag, bool bOverrided = false)
        {
            // Creates a fresh Messager, not Messager.Default, for the tag.
            AddMessager(new Messager(), iTag, bOverrided);
        }
        [Obsolete("Unsubscribe message not implemented")]
        public static void RemoveMessager(string iTag)
        {
            if (_messagerDict.ContainsKey(iTag))
            {
                _messagerDict.Remove(iTag);
            }
        }
        public static IMessager GetMessager(string iTag)
        {
            // Returns null for an unknown tag, so callers must check; a null tag makes ContainsKey
            // throw ArgumentNullException.
            return _messagerDict.ContainsKey(iTag) ? _messagerDict[iTag] : null;
        }

    }
}
