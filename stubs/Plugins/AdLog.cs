// Stand-in record of the ads the ad plug-ins put on screen (read and cleared by the host).
using System.Collections.Generic;

public static class AdLog
{
    public static List<string> shown = new List<string>();
}
