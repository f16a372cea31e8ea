// Stand-in for the CCR (Microsoft.Ccr.Core); a task runs on the thread that posts.
using System;
using System.Collections.Generic;

namespace Microsoft.Ccr.Core
{
    public delegate void Handler<in T>(T message);

    public delegate IEnumerator<ITask> IteratorHandler<T>(T message);

    public interface ITask
    {
        void Execute(Action done);
    }

    internal interface IPort<out T>
    {
        void Receive(Handler<T> receiver, bool persist);
    }

    public class Port<T> : IPort<T>
    {
        private readonly Queue<T> _messages = new();
        private Handler<T> _receiver;
        private bool _persist;

        public void Post(T message)
        {
            Handler<T> receiver = _receiver;
            if (receiver == null)
            {
                _messages.Enqueue(message);
                return;
            }
            if (!_persist)
                _receiver = null;
            receiver(message);
        }

        public bool Test(out T message)
        {
            return _messages.TryDequeue(out message);
        }

        public void Receive(Handler<T> receiver, bool persist)
        {
            _receiver = receiver;
            _persist = persist;
            T message;
            while (_receiver != null && Test(out message))
                Post(message);
        }
    }

    public interface IPortSet
    {
        void PostUnknownType(object message);
    }

    public class PortSet<T0, T1> : IPortSet
    {
        public Port<T0> P0 { get; } = new();
        public Port<T1> P1 { get; } = new();

        public void Post(T0 message)
        {
            P0.Post(message);
        }

        public void Post(T1 message)
        {
            P1.Post(message);
        }

        public void PostUnknownType(object message)
        {
            if (message is T0)
                Post((T0)message);
            else
                Post((T1)message);
        }
    }

    /// <summary>
    /// This stub has only P2 and its Post, whereas the CCR PortSet of three types also has P0 and
    /// P1 with their Post overloads.
    /// </summary>
    public class PortSet<T0, T1, T2>
    {
        public Port<T2> P2 { get; } = new();

        public void Post(T2 message)
        {
            P2.Post(message);
        }
    }

    public static class Arbiter
    {
        public static ITask Choice<T0, T1>(PortSet<T0, T1> portSet, Handler<T0> handler0, Handler<T1> handler1)
        {
            return new ReceiverTask(done =>
            {
                bool chosen = false;
                portSet.P0.Receive(message =>
                {
                    chosen = true;
                    portSet.P1.Receive(null, false);
                    handler0(message);
                    done();
                }, false);
                if (!chosen)
                {
                    portSet.P1.Receive(message =>
                    {
                        portSet.P0.Receive(null, false);
                        handler1(message);
                        done();
                    }, false);
                }
            });
        }
    }

    internal class ReceiverTask(Action<Action> activate) : ITask
    {
        public void Execute(Action done)
        {
            activate(done);
        }
    }
}
