/*
 * Lazy singleton for plain classes: the first Instance read creates T, and the lock with a second
 * null check creates only one.
 */
using System;

public class Single<T> where T:class,new ()
{
    private static readonly object m_lock = new object ();
    private static T m_instance;

    public static T Instance {
        get {
            if (m_instance == null) {
                lock (m_lock) {
                    if (m_instance == null) {
                        m_instance = new T ();
                    }
                }
            }
            return m_instance;
        }
    }
}
