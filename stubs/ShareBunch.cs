// Stand-in for the phone's share sheet plugin: there is no phone here, so ShareText prints the
// text that it would hand to the share sheet.
using System;

public class ShareBunch
{
    static readonly ShareBunch instance = new ShareBunch();

    public static ShareBunch GetInstance() => instance;

    public void ShareText(string text) => Console.WriteLine($"share: {text}");
}
