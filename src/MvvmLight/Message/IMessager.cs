/*
 * Contract for a message bus keyed by message type: handlers register per type, and messages are
 * sent synchronously or posted for background delivery, with or without a returned value.
 */
using System;

namespace MvvmLight.Message
{
    /// <summary>
    /// 消息传输接口
    /// </summary>
    public interface IMessager
    {
        void Register<TMessage>(Action<TMessage> action);
        void Register<TMessage, TReturn>(Func<TMessage, TReturn> func);
        void Unregister(Type messageType);
        void SendMessage<TMessage>(TMessage message);
        TReturn SendMessage<TMessage, TReturn>(TMessage message);
        void PostMessage<TMessage>(TMessage message);
        void PostMessage<TMessage, TReturn>(TMessage message, Action<TReturn> action);
    }
}
