using System;
using System.Collections.Generic;
using System.Threading;
using MvvmLight;
using MvvmLight.Command;
using MvvmLight.Message;
using Xunit;

namespace MODIFY1688.Tests
{
    public class MvvmLightTests
    {
        #region RelayCommand
        [Fact]
        public void RelayCommandRunsItsActionAndFollowsThePredicate()
        {
            int plain = 0;
            object received = null;
            var plainCommand = new RelayCommand(() => plain++);
            var paramCommand = new RelayCommand(p => received = p, p => (string)p == "yes");

            plainCommand.Execute(null);
            paramCommand.Execute("yes");

            Assert.Equal(1, plain);
            Assert.Equal("yes", received);
            Assert.True(plainCommand.CanExecute(null));
            Assert.True(paramCommand.CanExecute("yes"));
            Assert.False(paramCommand.CanExecute("no"));
        }
        #endregion

        #region Messager
        [Fact]
        public void SendMessageReachesEachHandlerOfItsTypeOnly()
        {
            var messager = new Messager();
            var got = new List<string>();
            messager.Register<string>(m => got.Add("first " + m));
            messager.Register<string>(m => got.Add("second " + m));
            messager.Register<int>(m => got.Add("int " + m));

            messager.SendMessage("hi");

            Assert.Equal(new[] { "first hi", "second hi" }, got);
        }

        [Fact]
        public void SendMessageWithReturnGivesTheFunctionResult()
        {
            var messager = new Messager();
            messager.Register<string, int>(m => m.Length);

            Assert.Equal(3, messager.SendMessage<string, int>("abc"));
            Assert.Null(messager.SendMessage<int, string>(5));
        }

        [Fact]
        public void PostMessageReachesTheHandlerOnAnotherThread()
        {
            var messager = new Messager();
            var done = new ManualResetEventSlim();
            int handlerThread = 0;
            messager.Register<string>(m =>
            {
                handlerThread = Thread.CurrentThread.ManagedThreadId;
                done.Set();
            });

            messager.PostMessage("hi");

            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, handlerThread);
        }

        [Fact]
        public void SendMessageRunsEveryHandlerAndThrowsWhatTheyThrew()
        {
            var messager = new Messager();
            var got = new List<string>();
            messager.Register<string>(m => { throw new InvalidOperationException("first"); });
            messager.Register<string>(m => got.Add("second " + m));
            messager.Register<int, string>(m => { throw new InvalidOperationException("func"); });

            var error = Assert.Throws<AggregateException>(() => messager.SendMessage("hi"));

            Assert.Equal("first", error.InnerException.Message);
            Assert.Equal(new[] { "second hi" }, got);
            Assert.Equal("func", Assert.Throws<InvalidOperationException>(() => messager.SendMessage<int, string>(5)).Message);
        }

        [Fact]
        public void PostMessageGoesOnPastAThrowingHandlerAndHoldsNoLockWhileHandling()
        {
            var messager = new Messager();
            var handling = new ManualResetEventSlim();
            var sent = new ManualResetEventSlim();
            var done = new ManualResetEventSlim();
            messager.Register<string>(m =>
            {
                handling.Set();
                sent.Wait(TimeSpan.FromSeconds(10));
            });
            messager.Register<string>(m => { throw new InvalidOperationException(); });
            messager.Register<string>(m => done.Set());

            messager.PostMessage("hi");
            Assert.True(handling.Wait(TimeSpan.FromSeconds(10)));
            var send = new Thread(() => messager.SendMessage(5));
            send.Start();

            Assert.True(send.Join(TimeSpan.FromSeconds(5)));
            sent.Set();
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void UnregisterStopsActionsAndFunctions()
        {
            var messager = new Messager();
            int calls = 0;
            messager.Register<string>(m => calls++);
            messager.Register<string, int>(m => 7);

            messager.Unregister(typeof(string));
            messager.SendMessage("hi");

            Assert.Equal(0, calls);
            Assert.Equal(0, messager.SendMessage<string, int>("hi"));
        }
        #endregion

        #region MessagerManager
        [Fact]
        public void MessagerManagerKeepsTheFirstUnlessOverrided()
        {
            var first = new Messager();
            var second = new Messager();
            MessagerManager.AddMessager(first, "manager-tag");

            MessagerManager.AddMessager(second, "manager-tag");
            Assert.Same(first, MessagerManager.GetMessager("manager-tag"));

            MessagerManager.AddMessager(second, "manager-tag", true);
            Assert.Same(second, MessagerManager.GetMessager("manager-tag"));
            Assert.Null(MessagerManager.GetMessager("unknown-tag"));
        }

        [Fact]
        public void MessagerManagerRefusesNullMessagerAndEmptyTag()
        {
            Assert.Throws<ArgumentNullException>(() => MessagerManager.AddMessager(null, "null-tag"));
            Assert.Throws<ArgumentNullException>(() => MessagerManager.AddMessager(new Messager(), ""));
        }
        #endregion

        #region ObservableObject
        private class Sample : ObservableObject
        {
            public int m_Value;
            public int Value
            {
                get { return m_Value; }
                set { SetProperty(ref m_Value, value, () => Value); }
            }
            public void SetThrough(System.Linq.Expressions.Expression<Func<int>> expr)
            {
                SetProperty(ref m_Value, 1, expr);
            }
        }

        [Fact]
        public void SetPropertySetsTheFieldAndRaisesItsName()
        {
            var sample = new Sample();
            string raised = null;
            sample.PropertyChanged += (s, e) => raised = e.PropertyName;

            sample.Value = 5;

            Assert.Equal(5, sample.m_Value);
            Assert.Equal("Value", raised);
        }

        [Fact]
        public void SetPropertyRefusesAnExpressionThatIsNotAProperty()
        {
            var sample = new Sample();

            Assert.Throws<ArgumentException>(() => sample.SetThrough(() => sample.m_Value));
            Assert.Throws<ArgumentException>(() => sample.SetThrough(() => 2));
        }
        #endregion
    }
}
