// Stand-in for the PListManager plist reader, handing on to the NuGet package plist-cil.
using System.Collections;
using Claunia.PropertyList;

public static class PListManager
{
    // Fills table (created if null) with the root dictionary of the plist file at path.
    public static void ParsePListFile(string path, ref Hashtable table)
    {
        if (table == null) table = new Hashtable();
        foreach (DictionaryEntry e in (Hashtable)Convert(PropertyListParser.Parse(path))) table[e.Key] = e.Value;
    }

    // NSDictionary -> Hashtable, NSArray -> ArrayList, integer -> int, real -> float, bool, string.
    static object Convert(NSObject o)
    {
        switch (o)
        {
            case NSDictionary d:
                var h = new Hashtable();
                foreach (var kv in d) h[kv.Key] = Convert(kv.Value);
                return h;
            case NSArray a:
                var list = new ArrayList();
                foreach (NSObject x in a) list.Add(Convert(x));
                return list;
            case NSNumber n:
                if (n.isBoolean()) return n.ToBool();
                if (n.isInteger()) return n.ToInt();
                return (float)n.ToDouble();
            case NSString s:
                return s.Content;
            default:
                return o.ToObject();
        }
    }
}
