// Stand-in for the ad manager: no ad network is called; ShowInterstitial prints that an
// interstitial ad would show.
using System;

public class AdmobManager
{
    public static readonly AdmobManager instance = new AdmobManager();

    public void ShowInterstitial() => Console.WriteLine("ad: interstitial shown");
}
