// Stand-in for the TokenAds ad service (TokenAdsController): counts the ads asked for.
public class TokenAdsController
{
    public static readonly TokenAdsController instance = new TokenAdsController();
    public int runs;

    public void Run() { runs++; }
}
