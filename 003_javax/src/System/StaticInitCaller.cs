using System;

namespace System
{
    /// <summary>
    /// Um Abhängigkeiten erstellen zu können, für die Aufrufe zu den Via Punkten innerhab statischer Konstruktoren
    /// </summary>
    public class StaticInitCaller
    {
        public StaticInitCaller(Action action)
        {
            action.Invoke();
        }
    }
}
