// Stand-in for the Facebook SDK (FB): a sign-in service that answers with the friends it was given (none by default) and keeps app requests.
using System;
using System.Collections.Generic;

public class FBFriend
{
    public string id;
    public string name;
    public string pictureUrl;
    public bool installed;
    public int score;
}

public static class FB
{
    public static List<FBFriend> friends = new List<FBFriend>();
    public static List<string> appRequests = new List<string>();   // the ids asked

    public static void GetFriends(Action<List<FBFriend>> callback) { callback(new List<FBFriend>(friends)); }

    public static void AppRequest(string message, string[] to) { appRequests.AddRange(to); }
}
