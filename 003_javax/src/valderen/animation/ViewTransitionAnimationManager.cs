/*
 * Chooses an animation for a move between two views and runs it. One shared instance holds three
 * things: a name-to-transition table filled by init, rules read from ViewTransitionPlan.txt in the
 * current directory, and rules added in code through addRule. findTransition checks the code-added
 * rules first and the file rules second, each list in order, and returns the first matching rule's
 * transition or null. The push and pop requests run that transition on the given target, or do
 * nothing when no rule matches. init must run before addRule, since both look transition names up
 * in the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;


namespace valderen.animation
{
    /// <example>
    /// 
    ///     ViewTransitionAnimationManager.me().init(ViewTransitionAnimationManager.getDefaultTransitions());
    /// 
    /// </example>
    public class ViewTransitionAnimationManager
    {
        /// <summary>
        /// loadRules throws this when a rule's right-hand side names no registered transition; the
        /// failed lookup is kept as the inner exception.
        /// </summary>
        public class UnknownTransitionException : Exception
        {
            public string Transition { get; private set; }
            public UnknownTransitionException(string transition, Exception inner) : base("Unkown Transition \"" + transition + "\"!", inner) { Transition = transition; }
        }

        /// <summary>
        /// loadRules throws this when the text left of '=' cannot be parsed into a matcher.
        /// </summary>
        public class InvalidMatcher : Exception
        {
            public string Matcher { get; private set; }
            public InvalidMatcher(string matcher, Exception inner) : base("Invalid Matcher\"" + matcher + "\"!", inner) { Matcher= matcher; }
        }

        
        // higher priority — in front of the list
        private List<AMatcher> TransitionRules;

        private static ViewTransitionAnimationManager Instance;

        private ViewTransitionAnimationManager()
        {
        }

        #region "Interface"

        public static ViewTransitionAnimationManager me()
        {
            // double locking see http://msdn.microsoft.com/en-us/library/ff650316.aspx#csharp_topic2
            if (Instance == null)
            {
                // The second null check inside the lock stops two threads that both saw null from
                // each creating an instance.
                lock (typeof(ViewTransitionAnimationManager))
                {
                    if (Instance == null)
                    {
                        Instance = new ViewTransitionAnimationManager();
                    }
                }
            }
            return Instance;
        }

        /// <summary>
        /// The returned array is empty, so init given this array registers no transitions, and any
        /// file rule naming a transition then fails.
        /// </summary>
        public static KeyValuePair<string, IViewTransition>[] getDefaultTransitions()
        {
            return new KeyValuePair<string, IViewTransition>[]
            {
            };
        }
        #endregion

        #region "Interface: Init"
        public void init(params KeyValuePair<string, IViewTransition>[] transitions)
        {
            // Only the transition table is cleared; code-added rules stay in place and keep the
            // transitions they looked up earlier.
            removeAllPossibleTransitions();
            foreach (var t in transitions)
            {
                registerPossibleTransition(t);
            }

            // The path is relative to the process's current directory; a missing file throws from
            // FileStream after the table has already been filled.
            using (var str = new FileStream("ViewTransitionPlan.txt", FileMode.Open, FileAccess.Read))
            {
                loadRules(str);
            }
        }


        public void addRule(Func<ViewControllerAction, Object, Object, bool> test, string transition)
        {
            // The name is looked up at once, so an unregistered name throws KeyNotFoundException
            // here rather than when a match is tried.
            ManualTransitionRules.Add(new MatcherMethodBased(test) { Transition = PossibleTransitions[transition] });
        }
        #endregion

        #region "Interface: Find Transition"
        /// <summary>
        /// Builds text from ToString and the type chain, for example "[hi/String/Object]" for the
        /// string "hi", or "[null]" for null.
        /// </summary>
        private static string GetTypeString(object o)
        {
            var sb = new StringBuilder();
            sb.Append("[");
            if (o != null)
            {
                sb.Append(o.ToString());
                for (var t = o.GetType(); t != null; t = t.BaseType)
                {
                    sb.Append("/");
                    sb.Append(t.Name);
                }
            }
            else
            {
                sb.Append("null");
            }

            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Code-added rules take priority over file rules, and within each list the first match
        /// wins, so rule order sets priority.
        /// </summary>
        public IViewTransition findTransition(ViewControllerAction action, Object viewFrom, Object viewTo)
        {
            if(ManualTransitionRules != null)
            {
                foreach (var r in ManualTransitionRules)
                {
                    if (r.match(action, viewFrom, viewTo))
                    {
                        return r.Transition;
                    }
                }
            }


            // This list stays null until init has loaded the file, so before then only code-added
            // rules are tried.
            if (TransitionRules != null)
            {
                foreach (var r in TransitionRules)
                {
                    if (r.match(action, viewFrom, viewTo))
                    {
                        return r.Transition;
                    }
                }
            }

            // no match
            return null;
        }
        #endregion

        #region "Interface: Animate"
        public void requestAnimatePop(Object fromView, Object toView, IViewTransitionTarget target)
        {
            // Pop and push differ only in the action passed to findTransition; when no rule
            // matches, nothing is animated and no error is raised.
            var transition = findTransition(ViewControllerAction.Pop, fromView, toView);
            if (transition != null)
            {
                transition.executeTransition(target);
            }
        }

        public void requestAnimatePush(Object fromView, Object toView, IViewTransitionTarget target)
        {
            var transition = findTransition(ViewControllerAction.Push, fromView, toView);
            if (transition != null)
            {
                transition.executeTransition(target);
            }
        }
        #endregion

        #region "Riule Management"

        private void loadRules(Stream str)
        {
            // The file rules are replaced as a whole; if a line fails, the list keeps the rules
            // parsed before that line and the exception propagates out of init.
            TransitionRules = new List<AMatcher>();
            using (StreamReader strr = new StreamReader(str))
            {
                while (true)
                {
                    String line;
                    line = strr.ReadLine();
                    if (line == null)
                    {
                        break;
                    }

                    // Trimming first lets indented comments still be recognised by the three
                    // prefix checks below.
                    line = StringEx.trim(line);
                    if (line.StartsWith("#"))
                    {
                        continue;
                    }

                    if (line.StartsWith(";"))
                    {
                        continue;
                    }

                    if (line.StartsWith("//"))
                    {
                        continue;
                    }

                    var posEqual = line.IndexOf('=');
                    // Lines without '=', blank lines included, are skipped without error. Only the
                    // first '=' splits the line, and neither side is trimmed again, so
                    // "typecheck(Push:A-B) = Slide" looks up " Slide" with its leading space.
                    if (posEqual >= 0)
                    {
                        var str_matcher = line.Substring(0, posEqual);
                        var str_transition = line.Substring(posEqual + 1);


                        AMatcher matcher = null;
                        try
                        {
                            matcher = AMatcher.create(str_matcher);
                        }
                        catch (Exception e)
                        {
                            throw new InvalidMatcher(str_matcher, e);
                        }

                        try
                        {
                            // The name must match a key given to init exactly, including case,
                            // because the dictionary uses the default string comparer.
                            matcher.Transition = PossibleTransitions[str_transition];
                        }
                        catch (Exception e)
                        {
                            throw new UnknownTransitionException(str_transition, e);
                        }

                        TransitionRules.Add(matcher);
                    }
                }
            }
        }

        /// <summary>
        /// Transitions are keyed by name, and a later registration under the same name replaces the
        /// earlier one.
        /// </summary>
        private Dictionary<string, IViewTransition> PossibleTransitions = new Dictionary<string, IViewTransition>();
        private List<AMatcher> ManualTransitionRules = new List<AMatcher>();

        private void registerPossibleTransition(string name, IViewTransition transition)
        {
            PossibleTransitions[name] = transition;
        }

        private void registerPossibleTransition(IViewTransition transition)
        {
            // The transition is stored under its runtime class name, so an instance of a class
            // SlideLeft is registered as "SlideLeft".
            PossibleTransitions[transition.GetType().Name] = transition;
        }

        private void registerPossibleTransition(KeyValuePair<string, IViewTransition> transition)
        {
            PossibleTransitions[transition.Key] = transition.Value;
        }


        private void removeAllPossibleTransitions()
        {
            PossibleTransitions.Clear();
        }
        #endregion

        #region "Impl: Matcher"
        public enum ViewControllerAction
        {
            /// <summary>
            /// A rule with Any matches both push and pop.
            /// </summary>
            Any,
            Push,
            Pop,
        }

        public abstract class AMatcher
        {
            /// <summary>
            /// Only subclass constructors set this; MatcherMethodBased leaves it at Any, and its
            /// match does not read it.
            /// </summary>
            public ViewControllerAction Action { get; protected set; }
            public IViewTransition Transition { get; set; }

            public abstract bool match(ViewControllerAction action, Object viewFrom, Object viewTo);

            /// <summary>
            /// Parses text of the form name(args): the text before the first '(' selects the
            /// matcher, and one trailing ')' is dropped if present. Only "typecheck" is known; for
            /// example "typecheck(Pop:ListView-??)" yields a MatcherTypeCheck built from
            /// "Pop:ListView-??".
            /// </summary>
            public static AMatcher create(string str)
            {
                int pos = str.IndexOf('(');
                if (pos < 0)
                {
                    throw new Exception("\"(\" missing!");
                }

                var mname = StringEx.substring(str, 0, pos);
                var margs = StringEx.substring(str, pos + 1);
                if (margs.EndsWith(")"))
                {
                    margs = StringEx.substring(margs, 0, margs.Length - 1);
                }

                if (mname == "typecheck")
                {
                    return new MatcherTypeCheck(margs);
                }

                throw new Exception("Unkown matcher: \"" + mname + "\"!");
            }
        }

        public class MatcherTypeCheck : AMatcher
        {
            public string ViewFrom { get; set; }
            public string ViewTo { get; set; }

            /// <summary>
            /// Expects Action:From-To. Enum.Parse is case-sensitive here, so "push" throws, and a
            /// missing ':' or '-' makes the array indexing throw. Only the first two pieces split
            /// by '-' are kept.
            /// </summary>
            public MatcherTypeCheck(string str)
            {
                var frags = str.Split(':');
                this.Action = (ViewControllerAction)Enum.Parse(typeof(ViewControllerAction), frags[0]);

                var views = frags[1].Split('-');
                this.ViewFrom = views[0];
                this.ViewTo = views[1];
            }

            /// <summary>
            /// A view matches in three cases: it is null and the name is "null", its ToString
            /// equals the name exactly, or its class or any base class has that name, ignoring
            /// case.
            /// </summary>
            private bool compareTypeName(Object obj, string name)
            {
                if (obj == null)
                {
                    return name == "null";
                }

                if (obj.ToString() == name)
                {
                    return true;
                }

                return compareTypeNameRecursive(obj.GetType(), name);
            }

            /// <summary>
            /// The walk continues up to System.Object, so the name "Object" matches every non-null
            /// view.
            /// </summary>
            private bool compareTypeNameRecursive(Type type, string name)
            {
                if (StringEx.equalsIgnoreCase(type.Name, name))
                {
                    return true;
                }

                return type.BaseType != null && compareTypeNameRecursive(type.BaseType, name);
            }

            public override bool match(ViewControllerAction action, Object viewFrom, Object viewTo)
            {
                if (this.Action != ViewControllerAction.Any && this.Action != action)
                {
                    return false;
                }

                // "??" on either side is a wildcard; for example "Push:??-DetailView" matches any
                // push onto a view whose type chain includes DetailView.
                if (this.ViewFrom != "??" && !compareTypeName(viewFrom, this.ViewFrom))
                {
                    return false;
                }

                if (this.ViewTo != "??" && !compareTypeName(viewTo, this.ViewTo))
                {
                    return false;
                }

                return true;
            }
        }


        /// <summary>
        /// Wraps the predicate given to addRule, passing it the action and both views unchanged.
        /// </summary>
        private class MatcherMethodBased : AMatcher
        {
            private Func<ViewControllerAction, Object, Object, bool> Tester;

            public MatcherMethodBased(Func<ViewControllerAction, Object, Object, bool> tester)
            {
                this.Tester = tester;
            }

            public override bool match(ViewControllerAction action, Object viewFrom, Object viewTo)
            {
                return Tester(action, viewFrom, viewTo);
            }
        }
        #endregion
    }

}
