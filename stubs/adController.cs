// Stand-in for the ad network's controller: no ad is loaded here, so no rewarded video is
// available unless a test sets videoLoaded.
public class adController
{
    public static adController current = new adController();

    public bool timeCheckForIncentivized = true;
    public bool videoLoaded;

    public bool isIncentivizedAvailable() => videoLoaded;
}
