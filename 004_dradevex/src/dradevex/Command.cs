/*
 * Wraps a delegate together with fixed argument values into an ICommand, so a call can be prepared
 * now and run later by code that only knows ICommand. The static create overloads infer the type
 * parameters from the arguments and return the matching CommandBindN, whose Execute calls the
 * delegate with the values stored at construction.
 */
namespace dradevex
{
    /// <summary>
    /// Each create overload only forwards to the constructor with the same argument count; for
    /// example create(del, 3, "a") infers T1=int and T2=string and builds a
    /// CommandBind2&lt;int,string&gt;.
    /// </summary>
    public class Command
    {
        public static ICommand create<T1>(CommandBind1<T1>.Del del, T1 p1)
        {
            return new CommandBind1<T1>(del,p1);
        }

        public static ICommand create<T1, T2>(CommandBind2<T1, T2>.Del del, T1 p1, T2 p2)
        {
            return new CommandBind2<T1, T2>(del, p1, p2);
        }

        public static ICommand create<T1, T2, T3>(CommandBind3<T1, T2, T3>.Del del, T1 p1, T2 p2, T3 p3)
        {
            return new CommandBind3<T1, T2, T3>(del, p1, p2, p3);
        }

        public static ICommand create<T1, T2, T3, T4>(CommandBind4<T1, T2, T3, T4>.Del del, T1 p1, T2 p2, T3 p3, T4 p4)
        {
            return new CommandBind4<T1, T2, T3, T4>(del, p1, p2, p3, p4);
        }

        public static ICommand create<T1, T2, T3, T4, T5>(CommandBind5<T1, T2, T3, T4, T5>.Del del, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5)
        {
            return new CommandBind5<T1, T2, T3, T4, T5>(del, p1, p2, p3, p4, p5);
        }

    }

    public class CommandBind1<T1> : ICommand
    {
        /// <summary>
        /// Each arity declares its own nested Del type, so the delegate given to create must take
        /// exactly these parameters in this order.
        /// </summary>
        public delegate void Del(T1 p1);
        private Del _del;
        /// <summary>
        /// The argument is stored as given: a value type is copied now, while a reference type is
        /// read in whatever state it has when Execute runs.
        /// </summary>
        private T1 _p1;

        public CommandBind1(Del del, T1 p1)
        {
            _del = del;
            _p1 = p1;
        }

        /// <summary>
        /// Every call invokes the delegate again with the same stored arguments, so one command can
        /// run repeatedly; a null delegate passed in fails only here.
        /// </summary>
        public void Execute() {_del(_p1);}
    }

    public class CommandBind2<T1, T2> : ICommand
    {
        public delegate void Del(T1 p1, T2 p2);
        private Del _del;
        private T1 _p1;
        private T2 _p2;

        public CommandBind2(Del del, T1 p1, T2 p2)
        {
            _del = del;
            _p1 = p1;
            _p2 = p2;
        }

        public void Execute() { _del(_p1, _p2); }
    }

    public class CommandBind3<T1, T2, T3> : ICommand
    {
        public delegate void Del(T1 p1, T2 p2, T3 p3);
        private Del _del;
        private T1 _p1;
        private T2 _p2;
        private T3 _p3;

        public CommandBind3(Del del, T1 p1, T2 p2, T3 p3)
        {
            _del = del;
            _p1 = p1;
            _p2 = p2;
            _p3 = p3;
        }

        public void Execute() { _del(_p1, _p2, _p3); }
    }

    public class CommandBind4<T1, T2, T3, T4> : ICommand
    {
        public delegate void Del(T1 p1, T2 p2, T3 p3, T4 p4);
        private Del _del;
        private T1 _p1;
        private T2 _p2;
        private T3 _p3;
        private T4 _p4;

        public CommandBind4(Del del, T1 p1, T2 p2, T3 p3, T4 p4)
        {
            _del = del;
            _p1 = p1;
            _p2 = p2;
            _p3 = p3;
            _p4 = p4;
        }

        public void Execute() { _del(_p1, _p2, _p3, _p4); }
    }

    public class CommandBind5<T1, T2, T3, T4, T5> : ICommand
    {
        public delegate void Del(T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);
        private Del _del;
        private T1 _p1;
        private T2 _p2;
        private T3 _p3;
        private T4 _p4;
        private T5 _p5;

        public CommandBind5(Del del, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5)
        {
            _del = del;
            _p1 = p1;
            _p2 = p2;
            _p3 = p3;
            _p4 = p4;
            _p5 = p5;
        }

        public void Execute() { _del(_p1, _p2, _p3, _p4, _p5); }
    }
}
