// Stand-in for the in-app billing store: it answers unpaid unless test code sets answer.
using System;

public static class Billing
{
    public static Func<string, bool> answer = pid => false;

    public static void Purchase(string pid, Action<string> onPaid)
    {
        if (answer(pid)) onPaid(pid);
    }
}
