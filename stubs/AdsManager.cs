// Stand-in for the ad service: shows no ad, only prints a line naming each call.
using System;

public class AdsManager {
	public static AdsManager Instance { get; } = new AdsManager();
	void Ask(string call) => Console.WriteLine("ad: " + call);
	public void HideBanner() => Ask("HideBanner");
	public void ShowStartApp() => Ask("ShowStartApp");
	public void ShowHeyzappadd() => Ask("ShowHeyzappadd");
	public void ShowInterstitial() => Ask("ShowInterstitial");
}
